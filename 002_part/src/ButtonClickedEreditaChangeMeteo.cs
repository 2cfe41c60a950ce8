/*
 * Passes addValue to meteoMiniApp.caricaTempoAdd on each click.
 */
using UnityEngine;

public class ButtonClickedEreditaChangeMeteo : ButtonClicked{
	
	public int addValue;
	
	public MeteoMiniApp meteoMiniApp;
	
	
	public override void action(){
		meteoMiniApp.caricaTempoAdd(addValue);
		
	}
}
