/*
 * Blocks Baz's animations when the popup is created; the click calls EntrataCall on Baz and
 * destroys the popup root two parents up.
 */
using UnityEngine;

public class ButtonClickedEreditaClosePopUpAudio : ButtonClicked{
	
	public virtual void Awake(){
		((GestoreAnimazioniBaz)GameObject.Find("Baz").GetComponent("GestoreAnimazioniBaz")).BloccaAnimazioni();
	}
	
	public override void action(){
		
		((GestoreAnimazioniBaz)GameObject.Find("Baz").GetComponent("GestoreAnimazioniBaz")).EntrataCall();
		
		Destroy(transform.parent.parent.gameObject);
		
	}
}
