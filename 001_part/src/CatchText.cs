using UnityEngine;

/// <summary>
/// The catch count of the hud; its TextMesh shows nextNum.
/// </summary>
public class CatchText : MonoBehaviour {

	public int nextNum;

	void Update () {
		((TextMesh)GetComponent(typeof(TextMesh))).text = nextNum.ToString();
	}
}
