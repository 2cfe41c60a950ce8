/*
 * Starts PlayVideoWithNumber(number) as a coroutine on the Telone component, so it runs there and
 * not on this button.
 */
using UnityEngine;

public class ButtonClickedEreditaCdClick : ButtonClicked{

	public int number;

	public override void action(){
		((ButtonClickedEreditaSezioneVideo)GameObject.Find("Telone").GetComponent("ButtonClickedEreditaSezioneVideo")).StartCoroutine(((ButtonClickedEreditaSezioneVideo)GameObject.Find("Telone").GetComponent("ButtonClickedEreditaSezioneVideo")).PlayVideoWithNumber(number));
		
	}
}
