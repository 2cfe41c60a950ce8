/*
 * Moves this object in local X/Y to follow the first touch, and emits particles only while a touch
 * is present. Horizontal motion is mirrored: the left screen edge gives +limiteSinistro and the
 * right edge gives -limiteSinistro.
 */
using System;
using UnityEngine;

[Serializable]
public class SeguiDitoXY : MonoBehaviour
{
	
	public SeguiDitoXY()
	{
		limiteSinistro = 0.37f;
		limiteSu = 0.5f;
	}
	
	public virtual void Update()
	{
		if ((Input.touchCount > 0))
		{
			if ((emitter != null))
			{
				emitter.emit = true;
			}
			float new_x = -2 * (Input.GetTouch(0).position.x - (Screen.width / 2)) * limiteSinistro / Screen.width;
			float new_y = 2 * (Input.GetTouch(0).position.y - (Screen.height / 2)) * limiteSu / Screen.height;
			transform.localPosition = new Vector3(new_x, new_y, 0);
		}
		else
		{
			if ((emitter != null))
			{
				emitter.emit = false;
			}
		}
	}
	
	public virtual void Main()
	{
	}
	
	public float limiteSinistro;
	
	public float limiteSu;
	
	public ParticleEmitter emitter;
}
