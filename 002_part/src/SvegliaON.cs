/*
 * Plays the habitat entry animation on base and clears a stored alarm whose saved date and time
 * have passed. It then shows svegliaOn only while an alarm remains set and gives svegliaOff the
 * opposite state.
 */
using System;
using UnityEngine;

[Serializable]
public class SvegliaON : MonoBehaviour
{
	
	public SvegliaON()
	{
	}
	
	public virtual void Start()
	{
		@base.animation.Play("EnterExitHabitat_normale");
		if ((PlayerPrefs.GetString("oreSveglia", "- -") != "- -"))
		{
			DateTime now = DateTime.Now;
			System.DateTime date = new DateTime(PlayerPrefs.GetInt("annoSvegliaInt", 0), PlayerPrefs.GetInt("meseSvegliaInt", 0), PlayerPrefs.GetInt("giornoSvegliaInt", 0), PlayerPrefs.GetInt("oreSvegliaInt", 0), PlayerPrefs.GetInt("minutiSvegliaInt", 0), 0);
			// Same expiry rule as in the alarm panel's Start: a positive comparison means the
			// current moment is after the stored alarm.
			if ((DateTime.Compare(now, date) > 0))
			{
				PlayerPrefs.SetString("oreSveglia", "- -");
				PlayerPrefs.SetString("minutiSveglia", "- -");
				PlayerPrefs.SetInt("suoneriaSveglia", 0);
			}
		}
		// The value is read again after the expiry check, so an alarm cleared just above already
		// counts as unset.
		if ((PlayerPrefs.GetString("oreSveglia", "- -") == "- -"))
		{
			svegliaOn.renderer.enabled = false;
			// svegliaOff may be absent from the scene, so it is looked up and checked before use.
			if (GameObject.Find("svegliaOff") != null)
			{
				GameObject.Find("svegliaOff").renderer.enabled = true;
			}
		}
		else
		{
			svegliaOn.renderer.enabled = true;
			if (GameObject.Find("svegliaOff") != null)
			{
				GameObject.Find("svegliaOff").renderer.enabled = false;
			}
		}
	}
	
	public virtual void Main()
	{
	}
	
	public GameObject svegliaOn;
	
	public GameObject @base;
}
