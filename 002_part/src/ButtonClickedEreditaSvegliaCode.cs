/*
 * Shrinks the button to 95% while it is pressed and passes this object to svegliaMiniApp.action;
 * when repeat is set, holding the press repeats that call every 0.2 s after 1 s.
 */
using UnityEngine;

[System.Serializable]
public class ButtonClickedEreditaSvegliaCode : ButtonClicked {
	public SvegliaMiniApp svegliaMiniApp;
	
	public bool repeat = true;
	public ButtonClickedEreditaSvegliaCode () {}
	
	public override void pressIn () {
		transform.localScale = new Vector3 (initialScale.x*0.95f,initialScale.y*0.95f,initialScale.z*0.95f);
		if(repeat)
			InvokeRepeating("oldTouch",1.0f,0.2f);
		click = 1;
	}
	public override void releaseIn() {
		transform.localScale = initialScale;
		// Stops the repeating oldTouch calls when the press is released.
		CancelInvoke();
		click = 0;
	}
	
	//the function you wanna execute when press confirm.
	public override void action() {
		svegliaMiniApp.action(gameObject);
	}
	
	public virtual void oldTouch() {
		// Fires only while at least one touch is on screen.
		if (Input.touchCount > 0)
			svegliaMiniApp.action(gameObject);
	}
}
