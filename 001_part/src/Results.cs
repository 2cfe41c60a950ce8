/*
 * Shows the end-of-match panel and routes its two buttons back to the game. show loads the prefab
 * for the result class, parents it here and slides the panel in from z=1. A button tap calls
 * dismiss, which slides the panel out. When that tween ends, the panel is reset, the prefab is
 * destroyed and the delegate is told to replay or exit.
 */
using UnityEngine;
using System.Collections;

public class Results : MonoBehaviour {

	public ResultsDelegate delegate_;

	private GameObject resultClassGO;

	public void show (ResultClass resultClass) {

		string resultFileName = string.Empty;
		switch (resultClass) {
            case ResultClass.Result0: 
                resultFileName = "result0";
                break;
			case ResultClass.Result1: 
				resultFileName = "result1";
				break;
			case ResultClass.Result2: 
				resultFileName = "result2";
				break;
		}
	
		resultClassGO = (GameObject)Instantiate(Resources.Load(resultFileName));
		resultClassGO.transform.parent = transform;
		resultClassGO.transform.localPosition = Vector3.zero;
        
        ButtonBehaviourProxy bbp = (ButtonBehaviourProxy)resultClassGO.GetComponent(typeof(ButtonBehaviourProxy));
        bbp.delegate_ = gameObject;

		//rientro
		Hashtable animArgs = new Hashtable();
		animArgs.Add("time", 2);
		animArgs.Add("position", new Vector3(0, transform.localPosition.y, 1));
		iTween.MoveFrom(gameObject, animArgs);
	}
	
	public void dismiss (string action) {
		//esco
        Hashtable animArgs = new Hashtable();
		animArgs.Add("time", 1);
		animArgs.Add("position", new Vector3(0, transform.localPosition.y, 1));
		animArgs.Add("oncomplete", "dismissCompleted");
		animArgs.Add("oncompletetarget", gameObject);
		// The action string is handed to dismissCompleted as its parameter.
		animArgs.Add("oncompleteparams", action);
		iTween.MoveTo(gameObject, animArgs);
	}
	
	private void dismissCompleted (string action) {
		// Parking the panel at (0, 0.1, 0) gives the next show's MoveFrom its resting place.
		transform.localPosition = new Vector3(0,0.1f,0);
		
		Destroy (resultClassGO);
		
		 if (delegate_ != null) {
            if (action == "redo") {
                delegate_.replayButtonPressed();
            }
            
            if (action == "exit") {
                delegate_.exitButtonPressed();
            }			
		}
	}

    private void buttonAction (ButtonBehaviourBAZ button) {
        // Taps are ignored unless the game is on the results screen.
        if (KarateBaz.state != KarateBazState.InResultsScreen) return;
        if (button.name == "btn_redo") {
            dismiss("redo");
        }
        
        if (button.name == "btn_exit") {
            dismiss("exit");
        }
    }
}
