/*
 * In Awake, chooses between the iPhone and iPad object sets by screen aspect ratio, activating the
 * matching set and destroying the other.
 */
using System;
using UnityEngine;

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
		// Multiplying by 1.0f forces float division: 1136/640 gives 1.775 and keeps the iPhone
		// set, while 1024/768 gives 1.33 and keeps the iPad set.
		if (!(Screen.height / (Screen.width * 1.0f) >= 1.55f)) 
		{
			int i = 0;
			while (i < iPhone.Length)
			{
				UnityEngine.Object.Destroy(iPhone[i]);
				i += 1;
			}

			int j = 0;
			while (j < iPad.Length)
			{
				iPad[j].SetActiveRecursively(true);
				j += 1;
			}
			return ;
		}
		int k = 0;
		while (k < iPhone.Length)
		{
			iPhone[k].SetActiveRecursively(true);
			k += 1;
		}

		int m = 0;
		while (m < iPad.Length)
		{
			UnityEngine.Object.Destroy(iPad[m]);
			m += 1;
		}
	}

	public virtual void Main ()
	{
	}
}
