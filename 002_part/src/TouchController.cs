/*
 * Turns mouse input in the editor, or touch input on a device, into gesture callbacks on a
 * TouchDelegate: press, release with or without click, swipe and pinch. Each Update casts a ray
 * from the registered delegate object's camera through the pointer and remembers the tagged object
 * hit on press. Press, swipe and pinch flags carry across frames until the pointers lift, and then
 * they are reset. Nothing happens until setDelegate has set both the camera owner and the callback
 * target.
 */
using System;
using UnityEngine;

[Serializable]
public class TouchController : MonoBehaviour
{
	public GameObject @delegate;
	private TouchDelegate scriptDelegate;
	/// <summary>
	/// The longest time, in seconds, from press to release that still counts as a click.
	/// TouchDelegate.Start overwrites it with its own value.
	/// </summary>
	public float REACTION_CLICK = 0.5f;
	/// <summary>
	/// Distance in screen pixels, on either axis, that the pointer must move from the press point
	/// before a swipe starts.
	/// </summary>
	public float REACTION_SWIPE = 200f;
	private RaycastHit cameraRayHit = default(RaycastHit);
	/// <summary>
	/// 0 while nothing is held and 1 from the first held frame. A press on an untagged spot still
	/// sets it but leaves oldTag empty, so no release callback follows.
	/// </summary>
	private int press = 0;
	private string oldTag = string.Empty;
	private GameObject obj = null;
	private bool swipe = false;
	private float firstTime = 0f;
	private Vector3 oldPositionMouse = new Vector3(-1, -1, -1);
	private bool pinch = false;
	private Vector3 oldTouchPinch1 = default(Vector3);
	private Vector3 oldTouchPinch2 = default(Vector3);
	private RaycastHit cameraRayHit1 = default(RaycastHit);
	private RaycastHit cameraRayHit2 = default(RaycastHit);
	private bool editor = false;
	public virtual void  Start ()
	{
		editor = Application.isEditor;
	}
	
	public virtual void  Update ()
	{
		if (@delegate)
		{
			// Se siamo all'interno dell'editor usa la pressione del mouse
			if (editor)
			{
				// Esegui il raycast
				Physics.Raycast(@delegate.camera.ScreenPointToRay(Input.mousePosition), out cameraRayHit, 1500, 1);
				if (!Input.GetMouseButton(0))
				{
					// Example with REACTION_CLICK 0.5: a press at 10.0s and a release at 10.3s
					// over the same tag gives a click. A release at 10.7s gives a plain release.
					// Releasing over another tag gives neither.
					if ((press == 1) && oldTag != string.Empty && cameraRayHit.collider != null && oldTag == cameraRayHit.collider.tag)
					{
						if ((Time.time - firstTime) < REACTION_CLICK)
						{
							scriptDelegate.releaseWithClick(obj);
						}
						else
						{
							scriptDelegate.releaseNoClick(obj);
						}
					}
					swipe = false;
					press = 0;
					oldTag = string.Empty;
					obj = null;
				}
				else if (press == 0)
				{
					if (cameraRayHit.collider != null && cameraRayHit.collider.tag != "Untagged")
					{
						obj = cameraRayHit.collider.gameObject;
						oldTag = cameraRayHit.collider.tag;
						scriptDelegate.press(obj);
					}
					firstTime = Time.time;
					oldPositionMouse = Input.mousePosition;
					press = 1;
				}
				else
				{
					if (!swipe)
					{

						float diffX = Mathf.Abs((Input.mousePosition.x - oldPositionMouse.x));
						float diffY = Mathf.Abs((Input.mousePosition.y - oldPositionMouse.y));
						// Example: a press at (100,100) with the pointer now at (350,120) gives
						// diffX 250, which exceeds 200. The swipe starts, and its first step spans
						// the whole move from the press point.
						if (!swipe && ((diffX > REACTION_SWIPE) || (diffY > REACTION_SWIPE)))
						{
							// Starting a swipe ends the press on the first object and retargets
							// obj to the tagged collider now under the pointer.
							if ((press == 1) && oldTag != string.Empty && cameraRayHit.collider != null && cameraRayHit.collider.tag != "Untagged")
							{
								scriptDelegate.releaseNoClick(obj);
								oldTag = cameraRayHit.collider.tag;
								obj = cameraRayHit.collider.gameObject;
							}
							swipe = true;
						}
					}
					if (swipe)
					{
						Vector3 newPosition = Input.mousePosition;
						scriptDelegate.swipe(obj, oldPositionMouse, newPosition, (Time.time - firstTime));
						oldPositionMouse = newPosition;
					}
				}
			}
			else
			{
				// Altrimenti se è un device mobile
				if (Input.touchCount == 0)
				{
					// No raycast runs while there are no touches, so this check uses the hit from
					// the last frame a finger was down.
					if ((press == 1) && oldTag != string.Empty && cameraRayHit.collider != null && oldTag == cameraRayHit.collider.tag)
					{
						if ((Time.time - firstTime) < REACTION_CLICK)
						{
							scriptDelegate.releaseWithClick(obj);
						}
						else
						{
							scriptDelegate.releaseNoClick(obj);
						}
					}
					pinch = false;
					swipe = false;
					press = 0;
					oldTag = string.Empty;
					obj = null;
				}
				// Altrimenti se abbiamo toccato lo schermo o stiamo facendo il pinch
				else
				{
					// Esegui il raycast
					Physics.Raycast(@delegate.camera.ScreenPointToRay(Input.GetTouch(0).position), out cameraRayHit, 1500, 1);
					// The gesture ends when a single touch lifts, when both touches lift together,
					// or when one finger remains after a pinch. Unlike in the editor, a tag
					// mismatch here still yields releaseNoClick. The return skips the press logic,
					// so a new press starts on the next frame.
					if ((Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Ended) || (Input.touchCount == 2 && (Input.GetTouch(0).phase == TouchPhase.Ended && Input.GetTouch(1).phase == TouchPhase.Ended)) || (Input.touchCount == 1 && pinch))
					{
						if ((press == 1) && oldTag != string.Empty)
						{
							if ((Time.time - firstTime) < REACTION_CLICK && cameraRayHit.collider != null && oldTag == cameraRayHit.collider.tag)
							{
								scriptDelegate.releaseWithClick(obj);
							}
							else
							{
								scriptDelegate.releaseNoClick(obj);
							}
						}
						pinch = false;
						swipe = false;
						press = 0;
						oldTag = string.Empty;
						return;
					}
					// Se è pressato
					if (Input.touchCount == 1)
					{
						if (press == 0)
						{
							// Leggiamo il tag e setta la variabile
							if (cameraRayHit.collider != null && cameraRayHit.collider.tag != "Untagged")
							{
								obj = cameraRayHit.collider.gameObject;
								oldTag = cameraRayHit.collider.tag;
								scriptDelegate.press(obj);
							}
							firstTime = Time.time;
							oldPositionMouse = Input.GetTouch(0).position;
							press = 1;
						}
						else
						{
							// Se non stiamo facendo lo swipe ma il touch è andato oltre in x o y
							// in questo caso iniziamo lo swipe
							if (!swipe)
							{
								float diffX = Mathf.Abs((Input.GetTouch(0).position.x - oldPositionMouse.x));
								float diffY = Mathf.Abs((Input.GetTouch(0).position.y - oldPositionMouse.y));
								if (!swipe && ((diffX > REACTION_SWIPE) || (diffY > REACTION_SWIPE)))
								{
									if ((press == 1) && oldTag != string.Empty && cameraRayHit.collider != null && cameraRayHit.collider.tag != "Untagged")
									{
										scriptDelegate.releaseNoClick(obj);
										oldTag = cameraRayHit.collider.tag;
										obj = cameraRayHit.collider.gameObject;
									}
									swipe = true;
								}
							}
							if (swipe)
							{
								Vector3 newPosition = Input.GetTouch(0).position;
								scriptDelegate.swipe(obj, oldPositionMouse, newPosition, (Time.time - firstTime));
								oldPositionMouse = newPosition;

							}
						}
					}
					else if (Input.touchCount == 2)
					{
						// On the first two-finger frame, any single-finger press is cancelled. An
						// object is targeted only if both fingers' rays hit the same GameObject,
						// and it is marked pressed so that lifting a finger later releases it.
						if (!pinch)
						{
							pinch = true;
							swipe = false;
							if (press == 1 && oldTag != string.Empty)
							{
								scriptDelegate.releaseNoClick(obj);
								oldTag = string.Empty;
								obj = null;
							}
							oldTouchPinch1 = Input.GetTouch(0).position;
							oldTouchPinch2 = Input.GetTouch(1).position;
							Physics.Raycast(@delegate.camera.ScreenPointToRay(oldTouchPinch1), out cameraRayHit1, 1500, 1);
							Physics.Raycast(@delegate.camera.ScreenPointToRay(oldTouchPinch2), out cameraRayHit2, 1500, 1);
							this.obj = null;
							if (cameraRayHit1.collider != null && cameraRayHit2.collider != null && cameraRayHit1.collider.gameObject == cameraRayHit2.collider.gameObject)
							{
								this.obj = cameraRayHit1.collider.gameObject;
								this.oldTag = this.obj.tag;
								this.press = 1;
							}
						}
						else
						{
							scriptDelegate.pinch(obj, oldTouchPinch1, oldTouchPinch2, Input.GetTouch(0).position, Input.GetTouch(1).position);

							oldTouchPinch1 = Input.GetTouch(0).position;
							oldTouchPinch2 = Input.GetTouch(1).position;
						}
					}
				}
			}
		}
	}
	
	
	/// <summary>
	/// Finds the delegate component by type name and returns false if there is none. Otherwise it
	/// stores the object whose camera Update raycasts from.
	/// </summary>
	public virtual bool  setDelegate ( GameObject obj  )
	{
		scriptDelegate = (TouchDelegate)obj.GetComponent("TouchDelegate");
		if (scriptDelegate == null)
			return false;
		else
		{
			@delegate = obj;
			return true;
		}
	}
	
	public virtual void  Main ()
	{
	}
}
