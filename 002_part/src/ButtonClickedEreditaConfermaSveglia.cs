/*
 * Starts confermaSveglia on the sveglia component, so destroying this popup right afterwards does
 * not stop it.
 */
using UnityEngine;

public class ButtonClickedEreditaConfermaSveglia : ButtonClicked{
	
	public override void action(){
		
		((SvegliaMiniApp)GameObject.Find("sveglia").GetComponent("SvegliaMiniApp")).StartCoroutine(((SvegliaMiniApp)GameObject.Find("sveglia").GetComponent("SvegliaMiniApp")).confermaSveglia());
		
		Destroy(transform.parent.parent.parent.gameObject);
		
	}
}
