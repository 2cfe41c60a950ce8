/*
 * Holds a news area's origin and size, read by updateImage.
 */
using UnityEngine;

public class baseScale : MonoBehaviour {
	public float originX;
	public float originY;
	public float baseScaleX = 1f;
	public float baseScaleY = 1f;
}
