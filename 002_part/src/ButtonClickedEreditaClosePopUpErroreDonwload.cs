/*
 * Blocks Baz's animations when the popup is created, and a click quits the application.
 */
using UnityEngine;

public class ButtonClickedEreditaClosePopUpErroreDonwload : ButtonClicked{
	
	public bool unloackAnimazioni =false;
	
	
	public virtual void Awake(){
		((GestoreAnimazioniBaz)GameObject.Find("Baz").GetComponent("GestoreAnimazioniBaz")).BloccaAnimazioni();
	}
	
	public override void action(){
		
		Application.Quit();
	
	}
}
