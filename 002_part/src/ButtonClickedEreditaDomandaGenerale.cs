/*
 * Places the button by screen aspect, then on click opens the PopUpTutorialCredits popup whose
 * suffix is the string BloccaAnimazioni returns.
 */
using UnityEngine;

public class ButtonClickedEreditaDomandaGenerale : ButtonClicked{
	
	public virtual void Awake(){
	
	// A 640 by 1136 portrait screen gives 1.775 and x = -0.23, while 768 by 1024 gives 1.33 and x
	// = -0.245.
	if(Screen.height/(Screen.width*1f)>=1.55f){
		transform.localPosition = new Vector3(-0.23f, transform.localPosition.y, transform.localPosition.z);
	}else transform.localPosition = new Vector3(-0.245f, transform.localPosition.y, transform.localPosition.z);
	
	}
	
	public override void action(){
		
		
		string nomeHabitat = ((GestoreAnimazioniBaz)GameObject.Find("Baz").GetComponent("GestoreAnimazioniBaz")).BloccaAnimazioni();

		
		Instantiate(Resources.Load("popUp/PopUpTutorialCredits_"+nomeHabitat), Vector3.zero, Quaternion.identity);
		
		
		
		
	}
}
