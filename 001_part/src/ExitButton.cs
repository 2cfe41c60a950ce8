using UnityEngine;

public class ExitButton : MonoBehaviour {

	public ExitButtonDelegate delegate_;

	private void buttonAction (ButtonBehaviourBAZ button) {
		// Only a running round can be left from here.
		if (KarateBaz.state != KarateBazState.InRound) return;
		delegate_.exitButtonPressed();
	}
}
