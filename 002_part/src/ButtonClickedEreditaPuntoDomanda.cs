/*
 * Each click instantiates the PopUpVideo prefab loaded from Resources.
 */
using UnityEngine;

public class ButtonClickedEreditaPuntoDomanda : ButtonClicked{
	
	public override void action(){
		Instantiate(Resources.Load("popUp/PopUpVideo"), Vector3.zero, Quaternion.identity);
		
	}
}
