using System;
using UnityEngine;

/// <summary>
/// Lives on "Karate(Clone)" across levels; once the karate level is loaded, an alarm that comes due
/// during a round rings there and pauses it.
/// </summary>
public class KarateBazLoad : MonoBehaviour
{
	public bool karateBazIsLoad;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
		if (!karateBazIsLoad || KarateBaz.state != KarateBazState.InRound || PlayerPrefs.GetString("oreSveglia", "- -") == "- -")
		{
			return;
		}
		// The alarm is stored as the panel's confirm does: its date and time, and the ringtone index.
		DateTime sveglia = new DateTime(PlayerPrefs.GetInt("annoSvegliaInt", 0), PlayerPrefs.GetInt("meseSvegliaInt", 0), PlayerPrefs.GetInt("giornoSvegliaInt", 0), PlayerPrefs.GetInt("oreSvegliaInt", 0), PlayerPrefs.GetInt("minutiSvegliaInt", 0), 0);
		KarateBaz karateBaz = (KarateBaz)FindObjectOfType(typeof(KarateBaz));
		if (DateTime.Compare(DateTime.Now, sveglia) < 0 || karateBaz == null)
		{
			return;
		}
		string suoneria = "sveglia_" + PlayerPrefs.GetInt("suoneriaSveglia");
		// Rung once: cleared as the trash of the alarm panel clears it.
		PlayerPrefs.SetString("oreSveglia", "- -");
		PlayerPrefs.SetString("minutiSveglia", "- -");
		PlayerPrefs.SetInt("suoneriaSveglia", 0);
		karateBaz.StartCoroutine(karateBaz.sveglia(suoneria));
	}
}
