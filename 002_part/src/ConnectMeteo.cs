using System;
using System.Xml.XPath;
using System.Collections;
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.CompilerServices;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class ConnectMeteo : UnityEngine.MonoBehaviour 
{
	public string url;
	
	public ConnectMeteo () 
	{
		url = "http://www.google.it/ig/api?weather=lecco&hl=it";
	}
	
	/// <summary>
	/// Downloads the weather XML and walks xml_api_reply/weather; it goes on only when no
	/// "problem_cause" node is present.
	/// </summary>
	public virtual IEnumerator Start ()
	{
		UnityEngine.WWW www = new UnityEngine.WWW(url);
		yield return www;
		if (www.error != null) yield break;
		XMLParser parser = new XMLParser();
		XMLNode rootNode = (XMLNode) parser.Parse(www.text);
		Hashtable weather = (((((Hashtable) rootNode)["xml_api_reply"] as UnityScript.Lang.Array)[0] as Hashtable)["weather"] as UnityScript.Lang.Array)[0] as Hashtable;
		UnityScript.Lang.Array condizioniOdierne = weather["problem_cause"] as UnityScript.Lang.Array;
		if (RuntimeServices.EqualityOperator(condizioniOdierne, null)) 
		{
			// Each lookup takes the first element of a list of hashtables; a missing node makes
			// these lookups fail.
			object item = ((((weather["forecast_information"] as UnityScript.Lang.Array)[0] as Hashtable)["city"] as UnityScript.Lang.Array)[0] as Hashtable)["@data"];
			if (!(item is UnityScript.Lang.Array)) 
			{
				item = RuntimeServices.Coerce(item, typeof(UnityScript.Lang.Array));
			}
			condizioniOdierne = (UnityScript.Lang.Array) item;
			object item2 = ((((weather["current_conditions"] as UnityScript.Lang.Array)[0] as Hashtable)["condition"] as UnityScript.Lang.Array)[0] as Hashtable)["@data"];
			if (!(item2 is UnityScript.Lang.Array)) 
			{
				item2 = RuntimeServices.Coerce(item2, typeof(UnityScript.Lang.Array));
			}
			// Overwrites the city value read above, so only the current condition remains in
			// condizioniOdierne.
			condizioniOdierne = (UnityScript.Lang.Array) item2;
			UnityScript.Lang.Array condizioniFuture = weather["forecast_conditions"] as UnityScript.Lang.Array;
			int i = (int) 0;
			while ((int) i < ((CollectionBase) condizioniFuture).Count)
			{
				i++;
			}
		}
	}

	public virtual void Main ()
	{
	}
}
