using UnityEngine;

public class ButtonClickedEreditaExitMeteo : ButtonClicked{
	
	public MeteoMiniApp meteoMiniApp;
	
	/// <summary>
	/// "Exit" tells openMiniApp to close the weather app.
	/// </summary>
	public override void action(){
		((MeteoMiniApp)meteoMiniApp).StartCoroutine(((MeteoMiniApp)meteoMiniApp).openMiniApp("Exit"));
		
	}
}
