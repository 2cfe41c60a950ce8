/*
 * Chooses the entry clip by aspect ratio. Screens taller than 1.55 times their width shrink this
 * object and toMove and play the alternative clip.
 */
using UnityEngine;

public class TeloZoom : MonoBehaviour {
	public GameObject toMove;
	// Use this for initialization
	public virtual void  Start () {	
		if (!(Screen.height/(Screen.width*1.0f)<=1.55f)) 
		{
			transform.localScale=new Vector3(0.085f,0.085f,0.085f);
			toMove.transform.localScale=new Vector3(0.7f,0.7f,0.7f);
			animation.Play("EnterExitTeloPiccoloiPhone");
		}
		else
		{
		animation.Play("EnterExitTeloPiccolo");	
		}
	}
	
	public virtual void  Main () {
	}
}
