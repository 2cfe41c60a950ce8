using System;
using System.Xml.XPath;
using System.Runtime;
using System.Runtime.CompilerServices;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

/// <summary>
/// Steps through the tutorial pages one per tap; only the first page is visible at start.
/// </summary>
[Serializable]
public class ButtonClickedEreditaTutorial : ButtonClicked 
{
	public UnityEngine.GameObject cancel;
	public UnityEngine.GameObject[] testi;
	private int show;
	
	public ButtonClickedEreditaTutorial () 
	{
	}
	
	public virtual void Awake ()
	{
		cancel.SetActiveRecursively((bool) false);
		testi[0].SetActiveRecursively((bool) true);
		int i = (int) 1;
		while (i < ((System.Array)testi).Length)
		{
			testi[i].SetActiveRecursively((bool) false);
			i += 1;
		}
	}
	
	public override void action ()
	{
		testi[show].SetActiveRecursively((bool) false);
		show = (int) ((int)show + 1);
		testi[show].SetActiveRecursively((bool) true);
		// On reaching the last page the cancel object is shown and this object is destroyed, so no
		// tap can read past the array's end.
		if ((int)show >= ((int) (((System.Array)testi).Length - 1))) 
		{
			cancel.SetActiveRecursively((bool) true);
			UnityEngine.Object.Destroy((UnityEngine.Object) ((UnityEngine.Component) this).gameObject);
		}
	}
}
