/*
 * Blocks Baz's animations when the popup is created. On click it re-enables them if
 * unloackAnimazioni is set, then destroys the popup root three parents up.
 */
using UnityEngine;

public class ButtonClickedEreditaClosePopUp : ButtonClicked{
	
	public bool unloackAnimazioni = false;
	
	public virtual void Awake(){
		((GestoreAnimazioniBaz)GameObject.Find("Baz").GetComponent("GestoreAnimazioniBaz")).BloccaAnimazioni();
	}
	
	public override void action(){
		
		if(unloackAnimazioni)((GestoreAnimazioniBaz)GameObject.Find("Baz").GetComponent("GestoreAnimazioniBaz")).AbilitaAnimazioni();
		Destroy(transform.parent.parent.parent.gameObject);
		
	}
}
