using UnityEngine;

// Scales its object by how much the two fingers of a pinch moved apart or together.
public class PinchController : MonoBehaviour {
	
	public virtual void pinch(Vector3 old1, Vector3 old2, Vector3 new1, Vector3 new2){
		transform.localScale = transform.localScale*(Vector3.Distance(new1, new2)/Vector3.Distance(old1, old2));
	}
}
