/*
 * Blocks Baz's animations as soon as this button wakes; a click stores VotazioneIsValid = 1 in
 * PlayerPrefs and opens an external page.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonClickedEreditaVota : ButtonClicked 
{
	public bool unloackAnimazioni;
	
	public ButtonClickedEreditaVota () 
	{
	}
	
	public virtual void Awake ()
	{
		GestoreAnimazioniBaz gab = (GestoreAnimazioniBaz)GameObject.Find("Baz").GetComponent("GestoreAnimazioniBaz");
		gab.BloccaAnimazioni();
	}
	
	public override void action ()
	{
		PlayerPrefs.SetInt("VotazioneIsValid", 1);
		UnityEngine.Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.minibaz");
	}
}
