/*
 * Spawns prefabKarate only when no Karate(Clone) exists, so later Starts reuse it; StartKarate in
 * the touch handler finds it by that name.
 */
using System;
using UnityEngine;

[Serializable]
public class CreateKarateController : UnityEngine.MonoBehaviour 
{
	public UnityEngine.GameObject prefabKarate;
	
	public CreateKarateController () 
	{
	}
	
	public virtual void Start ()
	{
		if (GameObject.Find("Karate(Clone)") == null) 
		{
			Instantiate(prefabKarate, Vector3.zero, Quaternion.identity);
		}
	}
	
	public virtual void Main ()
	{
	}
}
