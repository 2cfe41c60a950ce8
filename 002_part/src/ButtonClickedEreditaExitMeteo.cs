/*
 * On click, starts the openMiniApp coroutine with Exit on meteoMiniApp.
 */
using UnityEngine;

public class ButtonClickedEreditaExitMeteo : ButtonClicked{
	
	public MeteoMiniApp meteoMiniApp;
	
	public override void action(){
		meteoMiniApp.StartCoroutine(meteoMiniApp.openMiniApp("Exit"));
		
	}
}
