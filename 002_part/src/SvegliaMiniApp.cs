/*
 * Drives the alarm-setting panel. Start slides the panel in, expires a stored alarm whose time has
 * passed, and loads the saved hour, minute and ringtone. The action method dispatches each button
 * press by name to the stepping helpers or to popups. PlayerPrefs holds the display strings ("- -"
 * means unset) plus the year, month, day, hour and minute that confermaSveglia writes. Both
 * coroutines reverse the slide-in, re-enable Baz animations and destroy the parent.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SvegliaMiniApp : MonoBehaviour
{
	
	public SvegliaMiniApp()
	{
		suonerieName = new string[]{"Baz THEME","Alzati Subito!!!","AAAAAA AAAAAA","PIRIBIRIBI","sveglia SVEGLIA","TATATATA","UUUUUUUUUUU"};
		audioAttivo = true;
		suonerieAttive = 7;
		iphone = string.Empty;
	}
	
	public virtual void Start()
	{
		// A height/width ratio of 1.55 or more selects the animation variant suffixed "iPhone".
		// For example, 1136 over 640 gives 1.775.
		if ((Screen.height / ((float)Screen.width) < 1.55f))
		{
			iphone = string.Empty;
		}
		else
		{
			iphone = "iPhone";
		}
		animation.Play("EnterExitPannelloSveglia" + iphone);
		assetBundle = (GameObject.Find("Baz").GetComponent("GestoreAnimazioniBaz") as GestoreAnimazioniBaz).assetBundle;
		if ((PlayerPrefs.GetString("oreSveglia", "- -") != "- -"))
		{
			DateTime now = DateTime.Now;
			System.DateTime date = new DateTime(PlayerPrefs.GetInt("annoSvegliaInt", 0), PlayerPrefs.GetInt("meseSvegliaInt", 0), PlayerPrefs.GetInt("giornoSvegliaInt", 0), PlayerPrefs.GetInt("oreSvegliaInt", 0), PlayerPrefs.GetInt("minutiSvegliaInt", 0), 0);
			// A comparison above 0 means the current moment is past the stored alarm, so the alarm
			// is cleared and the icons show it off.
			if ((DateTime.Compare(now, date) > 0))
			{
				PlayerPrefs.SetString("oreSveglia", "- -");
				PlayerPrefs.SetString("minutiSveglia", "- -");
				PlayerPrefs.SetInt("suoneriaSveglia", 0);
				GameObject.Find("svegliaON").renderer.enabled = false;
				GameObject.Find("svegliaOff").renderer.enabled = true;
				Debug.Log("sveglia off true");
			}
		}
		// The count is written before it is read, so suonerieAttive is 7, matching the seven
		// names.
		PlayerPrefs.SetInt("numeroSuonerie", 7);
		suonerieAttive = PlayerPrefs.GetInt("numeroSuonerie", 2);
		minutiText.text = PlayerPrefs.GetString("minutiSveglia", "- -");
		oreText.text = PlayerPrefs.GetString("oreSveglia", "- -");
		suoneria = PlayerPrefs.GetInt("suoneriaSveglia");
		suoneriaText.text = suonerieName[suoneria];
		int unita;
		int decine;
		// "- -" has length 3, so only a two-digit saved value is parsed. For example, "07" gives 7
		// + 0*10 = 7 from the character codes.
		if ((oreText.text.Length < 3))
		{
			unita = oreText.text[1];
			decine = oreText.text[0];
			ore = unita - '0' + (decine - '0') * 10;
			cestinoOn.active = true;
			cestinoOff.active = false;
			ok.active = true;
		}
		else
		{
			cestinoOn.active = false;
			cestinoOff.active = true;
			ok.active = false;
		}
		if ((minutiText.text.Length < 3))
		{
			unita = minutiText.text[1];
			decine = minutiText.text[0];
			minuti = unita - '0' + (decine - '0') * 10;
		}
		// The PopUpSveglia flag makes the intro popup appear only once for the stored preferences.
		if ((PlayerPrefs.GetInt("PopUpSveglia") == 0))
		{
			PlayerPrefs.SetInt("PopUpSveglia", 1);
			Instantiate(Resources.Load("popUp/PopUpSveglia"), Vector3.zero, Quaternion.identity);
		}
	}
	
	/// <summary>
	/// Dispatches on the pressed object's name; a name that matches no branch does nothing.
	/// </summary>
	public virtual void action(GameObject button)
	{
		string obj = button.name;
		if ((obj == "SuonoON"))
		{
			// Muting stops the preview at once and swaps the button mesh. Unmuting only swaps the
			// mesh, and the next ringtone change plays a preview again.
			if ((this.audioAttivo))
			{
				source.Stop();
				this.audioAttivo = false;
				(button.GetComponent("MeshFilter") as MeshFilter).mesh = mesh[1];
			}
			else
			{
				this.audioAttivo = true;
				(button.GetComponent("MeshFilter") as MeshFilter).mesh = mesh[0];
			}
		}
		else
		{
			if ((obj == "DxMinuti"))
			{
				MinutiAdd(1);
			}
			else
			{
				if ((obj == "DxOre"))
				{
					OreAdd(1);
				}
				else
				{
					if ((obj == "DxSuoneria"))
					{
						SuoneriaAdd(1);
					}
					else
					{
						if ((obj == "SxMinuti"))
						{
							MinutiAdd(-1);
						}
						else
						{
							if ((obj == "SxOre"))
							{
								OreAdd(-1);
							}
							else
							{
								if ((obj == "SxSuoneria"))
								{
									SuoneriaAdd(-1);
								}
								else
								{
									if ((obj == "CestinoOn"))
									{
										GameObject.Find("svegliaON").renderer.enabled = false;
										GameObject.Find("svegliaOff").renderer.enabled = true;
										minutiText.text = "- -";
										oreText.text = "- -";
										PlayerPrefs.SetString("minutiSveglia", "- -");
										PlayerPrefs.SetString("oreSveglia", "- -");
										PlayerPrefs.SetInt("suoneriaSveglia", 0);
										BazSveglia_android.AndroidPluginUnSetAlarm();
										Instantiate(Resources.Load("popUp/PopUpSvegliaAnnullata"), Vector3.zero, Quaternion.identity);
										ok.active = false;
									}
									else
									{
										if ((obj == "Ok"))
										{
											// Confirming needs both hour and minute set. The
											// chosen time is appended to whatever text
											// TestoSveglia already holds.
											if ((minutiText.text != "- -" && oreText.text != "- -"))
											{
												Instantiate(Resources.Load("popUp/PopUpSvegliaConferma"), Vector3.zero, Quaternion.identity);
												(GameObject.Find("TestoSveglia").GetComponent("TextMesh") as TextMesh).text = (GameObject.Find("TestoSveglia").GetComponent("TextMesh") as TextMesh).text + oreText.text + ":" + minutiText.text + " ?";
											}
										}
										else
										{
											if ((obj == "Annulla"))
											{
												source.Stop();
												Instantiate(Resources.Load("popUp/PopUpSvegliaUscita"), Vector3.zero, Quaternion.identity);
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}
	
	public virtual void MinutiAdd(int addValue)
	{
		// The first press from the unset state shows 00 whichever direction was pressed. After
		// that the value wraps, so 59 + 1 becomes 0 and 0 - 1 becomes 59.
		if ((minutiText.text == "- -"))
		{
			minutiText.text = "00";
			minuti = 0;
		}
		else
		{
			minuti += addValue;
		}
		if ((minuti < 0))
		{
			minuti = 59;
		}
		else
		{
			if ((minuti > 59))
			{
				minuti = 0;
			}
		}
		if ((minuti < 10))
		{
			minutiText.text = "0" + minuti;
		}
		else
		{
			minutiText.text = string.Empty + minuti;
		}
		// Ok becomes available once both fields hold a value.
		if ((!(ok.active) && oreText.text != "- -"))
		{
			ok.active = true;
		}
	}
	
	public virtual void OreAdd(int addValue)
	{
		// Follows the same pattern as the minutes, but wraps between 0 and 23 and zero-pads single
		// digits.
		if ((oreText.text == "- -"))
		{
			oreText.text = "00";
			ore = 0;
		}
		else
		{
			ore += addValue;
		}
		if ((ore < 0))
		{
			ore = 23;
		}
		else
		{
			if ((ore > 23))
			{
				ore = 0;
			}
		}
		if ((ore < 10))
		{
			oreText.text = "0" + ore;
		}
		else
		{
			oreText.text = string.Empty + ore;
		}
		if ((!(ok.active) && minutiText.text != "- -"))
		{
			ok.active = true;
		}
	}
	
	public virtual void SuoneriaAdd(int addValue)
	{
		suoneria += addValue;
		// Wraps within 0..suonerieAttive-1, so with 7 ringtones, stepping left from 0 gives 6. The
		// index picks both the label and the clip sveglia_N.
		if ((this.suoneria < 0))
		{
			this.suoneria = suonerieAttive - 1;
		}
		else
		{
			if ((this.suoneria > this.suonerieAttive - 1))
			{
				this.suoneria = 0;
			}
		}
		suoneriaText.text = suonerieName[suoneria];
		if ((audioAttivo))
		{
			this.source.Stop();
			this.source.clip = (AudioClip)assetBundle.Load("sveglia_" + this.suoneria);
			this.source.Play();
		}
	}
	
	public virtual IEnumerator UscitaSveglia()
	{
		// Speed -1 with normalizedTime 1 plays the entry animation backwards from its end. The
		// wait covers its full length before the object is destroyed.
		animation["EnterExitPannelloSveglia" + iphone].speed = -1;
		animation["EnterExitPannelloSveglia" + iphone].normalizedTime = 1;
		animation.Play("EnterExitPannelloSveglia" + iphone);
		yield return new WaitForSeconds(animation["EnterExitPannelloSveglia" + iphone].length);
		(GameObject.Find("Baz").GetComponent("GestoreAnimazioniBaz") as GestoreAnimazioniBaz).AbilitaAnimazioni();
		source.Stop();
		Destroy(transform.parent.gameObject);
	}
	
	public virtual IEnumerator confermaSveglia()
	{
		PlayerPrefs.SetString("minutiSveglia", minutiText.text);
		PlayerPrefs.SetString("oreSveglia", oreText.text);
		PlayerPrefs.SetInt("suoneriaSveglia", suoneria);
		DateTime oggi = DateTime.Now;
		// If the chosen time has already passed today, the alarm date moves to tomorrow. Example:
		// at 22:30, an alarm for 07:00 gets tomorrow's date. At exactly 07:00, an alarm for 07:00
		// stays today, because only a later current minute rolls it over.
		if ((oggi.Hour > ore || (oggi.Hour == ore && oggi.Minute > minuti)))
		{
			oggi = oggi.AddDays(1);
		}
		// Start and SvegliaON read these integers back to decide whether the alarm has expired.
		PlayerPrefs.SetInt("annoSvegliaInt", oggi.Year);
		PlayerPrefs.SetInt("meseSvegliaInt", oggi.Month);
		PlayerPrefs.SetInt("giornoSvegliaInt", oggi.Day);
		PlayerPrefs.SetInt("oreSvegliaInt", ore);
		PlayerPrefs.SetInt("minutiSvegliaInt", minuti);
		// Passes the alarm plugin the two display strings and the clip name of the chosen
		// ringtone.
		BazSveglia_android.AndroidPluginSetAlarm(oreText.text, minutiText.text, "sveglia_" + suoneria);
		FlurryController.instance.LogSveglia("sveglia_" + suoneria);
		yield return new WaitForSeconds(0.1f);
		animation["EnterExitPannelloSveglia" + iphone].speed = -1;
		animation["EnterExitPannelloSveglia" + iphone].normalizedTime = 1;
		animation.Play("EnterExitPannelloSveglia" + iphone);
		GameObject.Find("svegliaON").renderer.enabled = true;
		GameObject.Find("svegliaOff").renderer.enabled = false;
		Debug.Log("via sveglia off");
		yield return new WaitForSeconds(animation["EnterExitPannelloSveglia" + iphone].length);
		(GameObject.Find("Baz").GetComponent("GestoreAnimazioniBaz") as GestoreAnimazioniBaz).AbilitaAnimazioni();
		Instantiate(Resources.Load("popUp/PopUpSvegliaConfermata"), Vector3.zero, Quaternion.identity);
		source.Stop();
		Destroy(transform.parent.gameObject);
	}
	
	public virtual void Main()
	{
	}
	
	private int ore;
	
	private int minuti;
	
	private int suoneria;
	
	private string[] suonerieName;
	
	public AudioSource source;
	
	private bool audioAttivo;
	
	private int suonerieAttive;
	
	public Mesh[] mesh;
	
	public TextMesh oreText;
	
	public TextMesh minutiText;
	
	public TextMesh suoneriaText;
	
	public GameObject cestinoOn;
	
	public GameObject cestinoOff;
	
	public GameObject ok;
	
	private AssetBundle assetBundle;
	
	public string iphone;
}
