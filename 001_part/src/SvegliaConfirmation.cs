/*
 * Plays a panel's clip forward to show it; a button press in the InSveglia state plays it
 * backward, hides the panel and notifies delegate_.
 */
using UnityEngine;
using System.Collections;

public class SvegliaConfirmation : MonoBehaviour 
{
	public SvegliaConfermationDelegate delegate_;

	public void show ()
	{
		gameObject.SetActiveRecursively (true);
		animation [animation.clip.name].speed = 1;
		animation.Play (animation.clip.name);
	}
	
	IEnumerator dismiss ()
	{		
		// Speed -1 from normalizedTime 1 runs the clip backward from its end.
		animation [animation.clip.name].speed = -1;
		animation [animation.clip.name].normalizedTime = 1;
		animation.Play (animation.clip.name);
		
		yield return new WaitForSeconds (animation [animation.clip.name].length );
		gameObject.SetActiveRecursively (false);

		delegate_.svegliaReceived ();
	}

	private void buttonAction (ButtonBehaviourBAZ button)
	{
		// Other states ignore presses.
		if (KarateBaz.state != KarateBazState.InSveglia)
			return;
		
		StartCoroutine (dismiss ());
	}	
}
