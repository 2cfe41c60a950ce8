/*
 * Animates one equalizer bar by playing equalizzatoreUpDown back and forth at random speeds, and
 * stops it after StopAnimation clears visual two seconds after Start.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class EqualizzatoreMove : UnityEngine.MonoBehaviour 
{
	public bool visual;
	private float timer;
	private float oldTime;
	
	public EqualizzatoreMove () 
	{
		visual = true;
	}
	
	public virtual void Start ()
	{
		animation["equalizzatoreUpDown"].normalizedTime = 0.5f;
		this.StartCoroutine(this.StopAnimation());
	}

	public virtual void Update ()
	{
		if (visual && !animation.isPlaying) 
		{
			oldTime = Time.time;
			timer = UnityEngine.Random.value * 1.5f;
			animation["equalizzatoreUpDown"].normalizedTime = 0.5f;
			// Speed lies in [-2, 2]; a negative value plays backward from the midpoint.
			animation["equalizzatoreUpDown"].speed = UnityEngine.Random.value * 4 - 2;
			animation.Play("equalizzatoreUpDown");
		}
		else 
		{
			if (visual && animation.isPlaying) 
			{
				// Outside 0.1–0.95 of the clip the direction flips, so the bar keeps bouncing
				// inside that band.
				if (animation["equalizzatoreUpDown"].normalizedTime > 0.95f || !(animation["equalizzatoreUpDown"].normalizedTime >= 0.1f)) 
				{
					oldTime = Time.time;
					timer = UnityEngine.Random.value * 1.5f;
					animation["equalizzatoreUpDown"].speed = animation["equalizzatoreUpDown"].speed * -1;
				}
				if (!(Time.time - oldTime <= timer)) 
				{
					oldTime = Time.time;
					timer = UnityEngine.Random.value * 1.5f;
					// After a random hold of up to 1.5 s, a new speed with magnitude 2 to 4 and a
					// random sign is chosen.
					animation["equalizzatoreUpDown"].speed = (2 + UnityEngine.Random.value * 2) * Mathf.Sign(UnityEngine.Random.value - 0.5f);
				}
			}
			else 
			{
				animation.Stop();
			}
		}
	}

	public virtual IEnumerator StopAnimation ()
	{
		yield return new WaitForSeconds(2);
		visual = false;
	}
}
