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
		if (!karateBazIsLoad || KarateBaz.state != KarateBazState.InRound || !GestoreAnimazioniBaz.SvegliaDovuta())
		{
			return;
		}
		KarateBaz karateBaz = (KarateBaz)FindObjectOfType(typeof(KarateBaz));
		if (karateBaz == null)
		{
			return;
		}
		string suoneria = "sveglia_" + PlayerPrefs.GetInt("suoneriaSveglia");
		// Rung once: cleared as the trash of the alarm panel clears it.
		PlayerPrefs.SetString("oreSveglia", "- -");
		PlayerPrefs.SetString("minutiSveglia", "- -");
		PlayerPrefs.SetInt("suoneriaSveglia", 0);
		BazSveglia_android.AndroidPluginUnSetAlarm();
		karateBaz.StartCoroutine(karateBaz.sveglia(suoneria));
	}
}
