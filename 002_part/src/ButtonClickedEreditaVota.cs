using System;
using System.Xml.XPath;
using System.Runtime;
using System.Runtime.CompilerServices;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class ButtonClickedEreditaVota : ButtonClicked 
{
	public bool unloackAnimazioni;
	
	public ButtonClickedEreditaVota () 
	{
	}
	
	public virtual void Awake ()
	{
		// Stops the character's animations while the rating prompt is visible.
		GestoreAnimazioniBaz gab = (GestoreAnimazioniBaz)(object)UnityEngine.GameObject.Find("Baz").GetComponent("GestoreAnimazioniBaz") as GestoreAnimazioniBaz;
		gab.BloccaAnimazioni();
	}
	
	public override void action ()
	{
		// Records the vote as done before the store page opens and focus leaves the app.
		UnityEngine.PlayerPrefs.SetInt("VotazioneIsValid", (int) 1);
		UnityEngine.Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.minibaz");
	}
}
