/*
 * Plays the dialog's clip forwards on show and backwards on dismiss, then deactivates it and
 * reports the choice to delegate_. Buttons are ignored unless KarateBaz.state is
 * InExitConfirmation.
 */
using UnityEngine;
using System.Collections;

public class ExitConfirmation : MonoBehaviour {

	public ExitConfermationDelegate delegate_;

	public void show () {
		gameObject.SetActiveRecursively(true);
		animation[animation.clip.name].speed = 1;
		animation.Play(animation.clip.name);
	}

	IEnumerator dismiss (bool confirm) {
		animation[animation.clip.name].speed = -1;
		// Reverse play has to start at the end; at time 0 a speed of -1 would finish at once.
		animation[animation.clip.name].normalizedTime = 1;
		animation.Play(animation.clip.name);

		yield return new WaitForSeconds(animation[animation.clip.name].length);
		gameObject.SetActiveRecursively(false);

		delegate_.confirmedExit(confirm);
	}

	private void buttonAction (ButtonBehaviourBAZ button) {
		if (KarateBaz.state != KarateBazState.InExitConfirmation) return;
		StartCoroutine(dismiss(button.name == "btn_yes"));
	}
}
