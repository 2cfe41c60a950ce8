/*
 * On click, starts the exit coroutine on the sveglia object's SvegliaMiniApp, then destroys this
 * button's great-grandparent object.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonClickedEreditaUscitaSveglia : ButtonClicked 
{
	public ButtonClickedEreditaUscitaSveglia () 
	{
	}
	
	public override void action ()
	{
		SvegliaMiniApp sma = (SvegliaMiniApp)GameObject.Find("sveglia").GetComponent("SvegliaMiniApp");
		sma.StartCoroutine(sma.UscitaSveglia());
		UnityEngine.Object.Destroy(this.transform.parent.parent.parent.gameObject);
	}
}
