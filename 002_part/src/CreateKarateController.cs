using System;
using System.Xml.XPath;
using System.Runtime;
using System.Runtime.CompilerServices;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class CreateKarateController : UnityEngine.MonoBehaviour 
{
	public UnityEngine.GameObject prefabKarate;
	
	public CreateKarateController () 
	{
	}
	
	public virtual void Start ()
	{
		// Looks up the clone by name so returning to this scene does not create a second karate
		// object.
		if ((UnityEngine.Object) UnityEngine.GameObject.Find("Karate(Clone)") == (UnityEngine.Object) null) 
		{
			UnityEngine.GameObject karate = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(prefabKarate, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
		}
	}
	
	public virtual void Main ()
	{
	}
}
