using UnityEngine;

/// <summary>
/// A karate button: when the finger lifts it reports itself with buttonAction to the delegate of
/// the nearest ButtonBehaviourProxy above it, else to the objects above it.
/// </summary>
public class ButtonBehaviourBAZ : MonoBehaviour {

	void FingerEnd (Touch touch) {
		for (Transform t = transform; t != null; t = t.parent) {
			ButtonBehaviourProxy proxy = (ButtonBehaviourProxy)t.GetComponent(typeof(ButtonBehaviourProxy));
			if (proxy != null) {
				proxy.delegate_.SendMessage("buttonAction", this);
				return;
			}
		}
		SendMessageUpwards("buttonAction", this);
	}
}
