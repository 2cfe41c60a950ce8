/*
 * On click, passes this button's own object to gestore.action.
 */
using UnityEngine;

public class ButtonClickedEreditaEventGestorePopUp : ButtonClicked{
	
	public GestoreTestoPopUp gestore;
	
	public override void action(){
		
		gestore.action(gameObject);
		
	}
}
