using System;
using System.Xml.XPath;
using System.Runtime;
using System.Runtime.CompilerServices;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class ControlleriPhoneiPad : UnityEngine.MonoBehaviour 
{
	public UnityEngine.GameObject[] iPhone;
	public UnityEngine.GameObject[] iPad;
	
	public ControlleriPhoneiPad () 
	{
	}
	
	public virtual void Awake ()
	{
		// Aspect ratio height/width at or above 1.55 (e.g. 1136/640 = 1.775) keeps the iPhone
		// objects; lower ratios (e.g. 1024/768 = 1.33) keep the iPad set.
		if (!(Screen.height / (Screen.width * 1.0f) >= 1.55f)) 
		{
			int i = (int) 0;
			while (i < UnityScript.Lang.Extensions.get_length(iPhone))
			{
				UnityEngine.Object.Destroy((UnityEngine.Object) iPhone[i]);
				i += 1;
			}

			int j = (int) 0;
			while (j < UnityScript.Lang.Extensions.get_length(iPad))
			{
				iPad[j].SetActiveRecursively((bool) true);
				j += 1;
			}
			return ;
		}
		int k = (int) 0;
		while (k < UnityScript.Lang.Extensions.get_length(iPhone))
		{
			iPhone[k].SetActiveRecursively((bool) true);
			k += 1;
		}

		int m = (int) 0;
		while (m < UnityScript.Lang.Extensions.get_length(iPad))
		{
			UnityEngine.Object.Destroy((UnityEngine.Object) iPad[m]);
			m += 1;
		}
	}

	public virtual void Main ()
	{
	}
}
