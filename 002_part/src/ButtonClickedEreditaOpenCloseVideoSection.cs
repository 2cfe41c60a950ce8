/*
 * Only when an object tagged HabitatNormale exists, the click logs an event and opens a fixed
 * channel page.
 */
using UnityEngine;

public class ButtonClickedEreditaOpenCloseVideoSection : ButtonClicked{

	public override void action(){
		
		
		if(GameObject.FindGameObjectWithTag("HabitatNormale")!=null){
			
			FlurryController.instance.LogSingleEvent("YouBAZ Page Opened");
			
			
			Application.OpenURL("http://video.example/user/channel");
			
		}
		
		
		
	}
	
	
	
}
