using System;
using System.Xml.XPath;
using System.Collections;
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.CompilerServices;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

/// <summary>
/// Moves an equalizer bar with random speeds and direction changes for 2 s after start.
/// </summary>
[Serializable]
public class EqualizzatoreMove : UnityEngine.MonoBehaviour 
{
	public bool visual;
	private float timer;
	private float oldTime;
	
	public EqualizzatoreMove () 
	{
		visual = (bool) true;
	}
	
	public virtual void Start ()
	{
		((UnityEngine.Component) this).animation["equalizzatoreUpDown"].normalizedTime = (float) 0.5f;
		this.StartCoroutine(this.StopAnimation());
	}

	public virtual void Update ()
	{
		// When the clip has stopped it restarts from the middle at a random speed between -2 and
		// 2.
		if ((bool)(bool) visual && !((UnityEngine.Component) this).animation.isPlaying) 
		{
			oldTime = (float) UnityEngine.Time.time;
			timer = (float) UnityEngine.Random.value * 1.5f;
			((UnityEngine.Component) this).animation["equalizzatoreUpDown"].normalizedTime = (float) 0.5f;
			((UnityEngine.Component) this).animation["equalizzatoreUpDown"].speed = (float) UnityEngine.Random.value * 4 - 2;
			((UnityEngine.Component) this).animation.Play("equalizzatoreUpDown");
		}
		else 
		{
			if ((bool)(bool) visual && ((UnityEngine.Component) this).animation.isPlaying) 
			{
				// Near either end (above 0.95 or below 0.1) the speed is reversed so the bar turns
				// back without finishing the clip.
				if (((UnityEngine.Component) this).animation["equalizzatoreUpDown"].normalizedTime > (float) 0.95f || !(((UnityEngine.Component) this).animation["equalizzatoreUpDown"].normalizedTime >= (float) 0.1f)) 
				{
					oldTime = (float) UnityEngine.Time.time;
					timer = (float) UnityEngine.Random.value * 1.5f;
					((UnityEngine.Component) this).animation["equalizzatoreUpDown"].speed = (float) ((UnityEngine.Component) this).animation["equalizzatoreUpDown"].speed * -1;
				}
				// Every 0 to 1.5 s the speed is set to a new magnitude between 2 and 4 with a
				// random sign.
				if (!((float) UnityEngine.Time.time - (float) oldTime <= (float) timer)) 
				{
					oldTime = (float) UnityEngine.Time.time;
					timer = (float) UnityEngine.Random.value * 1.5f;
					((UnityEngine.Component) this).animation["equalizzatoreUpDown"].speed = (float) (2 + UnityEngine.Random.value * 2) * Mathf.Sign(UnityEngine.Random.value - 0.5f);
				}
			}
			else 
			{
				((UnityEngine.Component) this).animation.Stop();
			}
		}
	}

	public virtual IEnumerator StopAnimation ()
	{
		yield return (WaitForSeconds) new UnityEngine.WaitForSeconds((float) 2);
		// Once visual is false, the next Update stops the animation.
		visual = (bool) false;
	}
}
