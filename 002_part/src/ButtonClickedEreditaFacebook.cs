/*
 * Blocks Baz's animations on creation; the click logs an event through FlurryController and opens
 * a fixed page with Application.OpenURL.
 */
using UnityEngine;

public class ButtonClickedEreditaFacebook : ButtonClicked{
	
	public bool unloackAnimazioni = false;
	
	public virtual void Awake(){
		((GestoreAnimazioniBaz)GameObject.Find("Baz").GetComponent("GestoreAnimazioniBaz")).BloccaAnimazioni();
	}
	
	public override void action(){
		
		FlurryController.instance.LogSingleEvent("Facebook Page Opened");
		
		Application.OpenURL("https://social.example/pages/app-page");
		
	}
}
