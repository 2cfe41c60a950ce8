/*
 * Empty component: it defines no behaviour beyond an empty Main.
 */
using System;
using UnityEngine;

[Serializable]
public class StartAnimationDelay : MonoBehaviour
{
	
	public StartAnimationDelay()
	{
	}
	
	public virtual void Main()
	{
	}
}
