/*
 * Blocks Baz's animations on creation; the click calls BloccaSveglia only while an object named
 * Baz exists, then destroys the popup root two parents up.
 */
using UnityEngine;

public class ButtonClickedEreditaClosePopUpSvegliaSuona : ButtonClicked{
	
	public virtual void Awake(){
		((GestoreAnimazioniBaz)GameObject.Find("Baz").GetComponent("GestoreAnimazioniBaz")).BloccaAnimazioni();
	}
	
	public override void action(){
		if(GameObject.Find("Baz")!=null)((GestoreAnimazioniBaz)GameObject.Find("Baz").GetComponent("GestoreAnimazioniBaz")).BloccaSveglia();
		Destroy(transform.parent.parent.gameObject);
	}
}
