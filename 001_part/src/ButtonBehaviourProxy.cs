using UnityEngine;

/// <summary>
/// Sends the buttons below it to delegate_ instead of their parents.
/// </summary>
public class ButtonBehaviourProxy : MonoBehaviour {

	public GameObject delegate_;
}
