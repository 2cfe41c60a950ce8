using UnityEngine;
using System.Collections;

/// <summary>
/// Gives the karate objects their touches: what a finger's first touch hits receives every later
/// message of that finger.
/// </summary>
public class FingerManager : MonoBehaviour {

	private Hashtable fingers = new Hashtable();

	void Update () {
		foreach (Touch touch in Input.touches) {
			Finger finger = (Finger)fingers[touch.fingerId];
			string message = null;
			switch (touch.phase) {
				case TouchPhase.Began:
					finger = new Finger();
					fingers[touch.fingerId] = finger;
					foreach (RaycastHit hit in Physics.RaycastAll(Camera.main.ScreenPointToRay(touch.position))) {
						finger.colliders.Add(hit.collider);
					}
					message = "FingerBegin";
					break;
				case TouchPhase.Moved:
					message = "FingerMove";
					break;
				case TouchPhase.Ended:
					message = "FingerEnd";
					break;
				case TouchPhase.Canceled:
					message = "FingerCancel";
					break;
			}
			if (finger == null || message == null) continue;
			finger.touch = touch;
			finger.moved |= touch.phase == TouchPhase.Moved;
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
				fingers.Remove(touch.fingerId);
			}
			foreach (Collider collider in finger.colliders) {
				// A touched object may have been destroyed since the finger went down.
				if (collider != null) {
					collider.SendMessage(message, touch, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
