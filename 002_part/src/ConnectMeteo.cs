/*
 * Downloads a weather XML feed in Start and parses it with XMLParser into nested Hashtables and
 * arrays. When the reply has no problem_cause entry, it reads the city and the current condition
 * and walks the forecast list.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class ConnectMeteo : UnityEngine.MonoBehaviour 
{
	public string url;
	
	public ConnectMeteo () 
	{
		url = "http://www.google.it/ig/api?weather=lecco&hl=it";
	}
	
	public virtual IEnumerator Start ()
	{
		UnityEngine.WWW www = new UnityEngine.WWW(url);
		yield return www;
		// A failed request ends the coroutine before any parsing.
		if (www.error != null) yield break;
		XMLParser parser = new XMLParser();
		XMLNode rootNode = parser.Parse(www.text);
		// Each element name maps to an array of child Hashtables; [0] takes the first child, and
		// attribute values sit under keys such as @data.
		Hashtable weather = (((rootNode["xml_api_reply"] as UnityScript.Lang.Array)[0] as Hashtable)["weather"] as UnityScript.Lang.Array)[0] as Hashtable;
		UnityScript.Lang.Array condizioniOdierne = weather["problem_cause"] as UnityScript.Lang.Array;
		if (condizioniOdierne == null) 
		{
			object citta = ((((weather["forecast_information"] as UnityScript.Lang.Array)[0] as Hashtable)["city"] as UnityScript.Lang.Array)[0] as Hashtable)["@data"];
			if (!(citta is UnityScript.Lang.Array)) 
			{
				// Asks the Boo runtime to convert the value to a UnityScript Array so that the
				// cast below can succeed.
				citta = RuntimeServices.Coerce(citta, typeof(UnityScript.Lang.Array));
			}
			condizioniOdierne = (UnityScript.Lang.Array) citta;
			object condizione = ((((weather["current_conditions"] as UnityScript.Lang.Array)[0] as Hashtable)["condition"] as UnityScript.Lang.Array)[0] as Hashtable)["@data"];
			if (!(condizione is UnityScript.Lang.Array)) 
			{
				condizione = RuntimeServices.Coerce(condizione, typeof(UnityScript.Lang.Array));
			}
			condizioniOdierne = (UnityScript.Lang.Array) condizione;
			UnityScript.Lang.Array condizioniFuture = weather["forecast_conditions"] as UnityScript.Lang.Array;
			int i = 0;
			while (i < condizioniFuture.Count)
			{
				i++;
			}
		}
	}

	public virtual void Main ()
	{
	}
}
