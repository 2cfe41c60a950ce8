/*
 * Moves this object across local X/Z under the first touch and keeps point 1 of the optional line
 * on it. After release, it eases the object back to a fixed rest point.
 */
using System;
using UnityEngine;

[Serializable]
public class SeguiDitoXZ : MonoBehaviour
{
	
	public SeguiDitoXZ()
	{
		limiteSinistro = 0.37f;
		limiteSu = 0.5f;
	}
	
	public virtual void Update()
	{
		float new_x;
		float new_y;
		if ((Input.touchCount > 0))
		{
			// Uses the display resolution, not the window size. The screen centre maps to 0, and
			// the edges map to ±limiteSinistro and ±limiteSu.
			new_x = -2 * (Input.GetTouch(0).position.x - (Screen.currentResolution.width / 2)) * limiteSinistro / Screen.currentResolution.width;
			new_y = 2 * (Input.GetTouch(0).position.y - (Screen.currentResolution.height / 2)) * limiteSu / Screen.currentResolution.height;
			transform.localPosition = new Vector3(new_x, 0, new_y);
			if ((line != null))
			{
				line.SetPosition(1, new Vector3(new_x, -0.01f, new_y));
			}
			tornaIndietro = false;
		}
		else
		{
			// Start position and time are captured only on the first untouched frame. The lerp
			// factor reaches 1 after a third of a second.
			if (!(tornaIndietro))
			{
				posizioneBase = transform.localPosition;
				oldTime = Time.time;
				tornaIndietro = true;
			}
		}
		if (tornaIndietro)
		{
			new_x = Mathf.Lerp(posizioneBase.x, -0.5099295f, (Time.time - oldTime) * 3);
			new_y = Mathf.Lerp(posizioneBase.z, 2.987621f, (Time.time - oldTime) * 3);
			transform.localPosition = new Vector3(new_x, 0, new_y);
			if ((line != null))
			{
				line.SetPosition(1, new Vector3(new_x, -0.01f, new_y));
			}
		}
	}
	
	public virtual void Main()
	{
	}
	
	public float limiteSinistro;
	
	public float limiteSu;
	
	public LineRenderer line;
	
	private bool tornaIndietro;
	
	private float oldTime;
	
	private Vector3 posizioneBase;
}
