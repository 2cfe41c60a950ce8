using System;
using System.Xml.XPath;
using System.Runtime;
using System.Runtime.CompilerServices;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class ButtonClickedEreditaUscitaSveglia : ButtonClicked 
{
	public ButtonClickedEreditaUscitaSveglia () 
	{
	}
	
	public override void action ()
	{
		// Starts the alarm exit coroutine on the "sveglia" object, then destroys the panel three
		// parents up, which also removes this button.
		SvegliaMiniApp sma = (SvegliaMiniApp)(object)UnityEngine.GameObject.Find("sveglia").GetComponent("SvegliaMiniApp") as SvegliaMiniApp;
		sma.StartCoroutine(sma.UscitaSveglia());
		UnityEngine.Object.Destroy((UnityEngine.Object) ((UnityEngine.Component) this.transform.parent.parent.parent).gameObject);
	}
}
