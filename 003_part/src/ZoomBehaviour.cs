using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Zoom behaviour.
///     With two finger, when they touchs the screen the gameobject increase it's size.
/// </summary>
[RequireComponent(typeof(TouchableBehavior))]
public class ZoomBehaviour : MonoBehaviour
{
	
	/// <summary>
	/// World offset from the zoom centre to the object, with z zeroed.
	/// </summary>
	private Vector3 spostamento;
	
	/// <summary>
	/// The part of the pinch ratio already applied as a position shift.
	/// </summary>
	private float scaleSpostamento;

	private Vector3 initialPosition;
	private Vector3 oldPoint;

	/// <summary>
	/// The zoom point.
	///     Specify if should be zoom to point and not in the centre
	/// </summary>
	public bool zoomPoint;

	private float firstDistance;
	private float oldScale = 1.0f;
	private TouchSample[] firstTouches;

	private Vector3 initialScale;
	


	internal delegate void ZoomAction(ZoomBehaviour zoomBehaviour, TouchSample[] touch);
	/// <summary>
	/// The end zoom event.
	/// </summary>
	internal event ZoomAction EndZoomEvent;

	/// <summary>
	/// The begin zoom event.
	/// </summary>
	internal event ZoomAction BeginZoomEvent;

	/// <summary>
	/// Taps released within the current reactionTime window.
	/// </summary>
	private int numberTouch = 0;
	/// <summary>
	/// The camera reference.
	/// </summary>
	public Camera cameraReference;

	/// <summary>
	/// The scale limit active.
	///     Specify if big and small limits (scaleLimitMax, scaleLimitMin) are active
	/// </summary>
	public bool scaleLimitActive;
	
	/// <summary>
	/// The scale limit max.
	///     In proportion with the initial scale
	/// </summary>
	public float scaleLimitMax;
	
	/// <summary>
	/// The scale limit minimum.
	///     In proportion with the initial scale
	/// </summary>
	public float scaleLimitMin;
	
	/// <summary>
	/// The zoom minimum animation.
	///     If it's true it will create an animation if the user pass the limit minimum (like when we use an rubber)
	/// </summary>
	public bool zoomReturnMin;

	/// <summary>
	/// The numbertouch active.
	///     Active the function that detect a double touch with only one finger
	/// </summary>
	public bool numbertouchActive;
	
	/// <summary>
	/// The number touch threshold.
	///     How many times the user touch the screen
	/// </summary>
	private int numberTouchThreshold = 2;
	
	/// <summary>
	/// The reaction time.
	///     The number of seconds between the user's touches
	/// </summary>
	public float reactionTime = 1.0f;
	
	/// <summary>
	/// The destination scale.
	///     The scale to reach when the user finish to touch (2 is twice the scale)
	/// </summary>
	public float destinationScale = 2.0f;
	
	private InBoxBehaviour inBoxBehaviour;
	
	/// <summary>
	/// Stores the current scale and position as the initial ones.
	/// </summary>
	public void ResetScaleAndPosition()
	{
		initialScale = transform.localScale;
		initialPosition = transform.position;
	}

	void Start()
	{
		inBoxBehaviour = gameObject.GetComponent<InBoxBehaviour>();
		
		ResetScaleAndPosition();

		TouchableBehavior behavior = GetComponent<TouchableBehavior>();
		behavior.OneFingerEvent += OneFingersFunction;
		behavior.TwoFingersEvent += TwoFingersFunction;
	}

	private void OneFingersFunction(TouchSample[] touches)
	{
		StopCoroutine("returnToInitialView");
		StopCoroutine("zoomWithScaleAndPosition");
		
		if (numbertouchActive == true && touches[0].phase == TouchPhase.Ended)
		{
			oldPoint = new Vector3(touches[0].position.x, touches[0].position.y, 0);	
			
			// The first tap opens the window. Taps are counted when the window closes.
			if (numberTouch == 0)
			{
				StartCoroutine(ControlNumber());
			}
		
			numberTouch++;
		}
	}

	private System.Collections.IEnumerator ControlNumber()
	{
		yield return new WaitForSeconds(reactionTime);
		
		// Exactly numberTouchThreshold taps are needed, so three taps do nothing. The counter
		// always resets at the end.
		if (numberTouch == numberTouchThreshold)
		{
			Vector3 targetPosition = transform.position;
			Vector3 targetScale;
			
			// This toggles. With destinationScale 2, a relative scale of 1 gives 1 > 0.5 and zooms
			// in, while 1.8 gives 0.2 and returns to the initial scale.
			if ((destinationScale - (transform.localScale.x)/initialScale.x) > 0.5)
			{
				targetScale = initialScale * scaleLimit(destinationScale);
				
				if (zoomPoint == true)
				{
					spostamento = transform.position - Camera.mainCamera.ScreenToWorldPoint(oldPoint);
					spostamento.z = 0;
					
					// Moving the object by offset × (ratio − 1) keeps the tapped world point
					// fixed. A ratio of 2 shifts it by one extra offset.
					targetPosition += spostamento * ((targetScale.x / initialScale.x) - 1);
					
				}
			}
			else
			{
				targetScale = initialScale;
				
				if (zoomPoint == true)
				{
					targetPosition = initialPosition;
				}
			}
			if(inBoxBehaviour!= null)
			{
				// When present, InBoxBehaviour's result replaces the target position.
				targetPosition =inBoxBehaviour.GetNormalPositionWithPositionAndScale(targetPosition, targetScale);
			}
			StartCoroutine(zoomWithScaleAndPosition(targetScale, targetPosition));
		}


		
		numberTouch = 0;
	}

	private void TwoFingersFunction(TouchSample[] touches)
	{
		// The animations and the tap counter are started by enumerator, which a stop by name does
		// not reach. The tap count starts again and InBoxBehaviour is unlocked, as their ends do.
		StopAllCoroutines();
		numberTouch = 0;
		if (inBoxBehaviour != null)
			inBoxBehaviour.UnLock();
		//we use to contol if one finger press its end or canceled
		if (touches[0].phase != TouchPhase.Ended && touches[0].phase != TouchPhase.Canceled &&
			touches[1].phase != TouchPhase.Ended && touches[1].phase != TouchPhase.Canceled)
		{
			//control when the touch is modify
			bool newPinch;
			// The same two fingers in either order continue the pinch. Anything else starts a new
			// baseline.
			if(firstTouches != null && ((touches[0].fingerId == firstTouches[0].fingerId && touches[1].fingerId == firstTouches[1].fingerId) || (touches[0].fingerId == firstTouches[1].fingerId && touches[1].fingerId == firstTouches[0].fingerId)))
			{
				newPinch = false;
			}
			else
			{
				newPinch = true;
			}
			
			if (newPinch)
			{
				// The scale at pinch start, relative to initialScale, so successive pinches
				// compound.
				oldScale = (transform.localScale.x) / initialScale.x;
				firstTouches = touches;
				
				//the distance start point 
				firstDistance = Mathf.Pow(Mathf.Pow(Mathf.Abs(firstTouches[0].position.x - firstTouches[1].position.x) / 2,2) + Mathf.Pow(Mathf.Abs(firstTouches[0].position.y - firstTouches[1].position.y) / 2,2),0.5f);

				SendAction(BeginZoomEvent, touches);
				
				if (zoomPoint == true)
				{
					
					Vector3 posizione1 = new Vector3(touches[0].position.x, touches[0].position.y, 0);
					Vector3 posizione2 = new Vector3(touches[1].position.x, touches[1].position.y, 0);
					oldPoint = new Vector3((posizione1.x + posizione2.x)/2, (posizione1.y + posizione2.y)/2, 0);
					spostamento = transform.position - Camera.mainCamera.ScreenToWorldPoint(oldPoint);
					
					// Starts at 1 so the first move shifts by the ratio minus 1.
					scaleSpostamento = 1;
					
					spostamento.z = 0;
				}
	
			}
			else
			{
				//the distance end point
				float distance = Mathf.Pow(Mathf.Pow(Mathf.Abs(touches[0].position.x - touches[1].position.x) / 2,2) + Mathf.Pow(Mathf.Abs(touches[0].position.y - touches[1].position.y) / 2,2),0.5f);

				//scale factor
				float scaleFactor = distance/firstDistance;
				
				// Both distances are halved, so the halving cancels. For example, fingers 100 px
				// apart then 150 px apart give 1.5, and with oldScale 2 that is 3 before limits.
				float tempScaleFactor = scaleLimit(scaleFactor*oldScale);
				
				if(zoomPoint == true)
				{
					// Only the change since the last frame is applied. A ratio going 1→1.5 adds
					// 0.5 × offset, then 1.5→1.6 adds 0.1.
					transform.position = transform.position + (spostamento * ((tempScaleFactor/oldScale) - scaleSpostamento));
					scaleSpostamento = tempScaleFactor/oldScale;
				}
				
				//move the view
				transform.localScale = initialScale * tempScaleFactor;
					
			}
		}//contol if one finger press or is canceled
		else
		{
			
			oldScale = (transform.localScale.x) / initialScale.x;
			
			if (touches[0].phase == TouchPhase.Canceled || touches[1].phase == TouchPhase.Canceled || touches[0].phase == TouchPhase.Ended || touches[1].phase == TouchPhase.Ended)
			{
				//reset
				firstTouches = null;	
				
				// Ending at or below the minimum scale animates back. Otherwise the pinch ends in
				// place.
				if (scaleLimitActive == true)
				{
					//animation of reset to min
					if (transform.localScale.x <= initialScale.x * scaleLimitMin)
					{
						StartCoroutine(returnToInitialView());
					}
					else
					{
						SendAction(EndZoomEvent, touches);
					}
				}
				else
				{
					SendAction(EndZoomEvent, touches);
				}
				
			}
			
		}
	}

	///returnToInitialView animation
	public System.Collections.IEnumerator returnToInitialView()
	{
		if (transform.localScale != initialScale)
		{
			// 5 makes this animation last 0.2 s. It eases toward initialScale and then sets it.
			float costant = 5;
			Vector3 nowScale = transform.localScale;
			float oldTime = Time.time;
			while ((Time.time - oldTime) * costant <= 1)
			{
				transform.localScale = Interpolate.Vector3Interpolation(new Interpolate.Interpolation(Interpolate.EaseOutCubic), nowScale, initialScale, (Time.time - oldTime) * costant);
				yield return new WaitForSeconds(0.01f);
			}


		}
		
		
		transform.localScale = initialScale;
		
		// Listeners receive null touches from both animations and must accept it.
		SendAction(EndZoomEvent, null);
	}

	private System.Collections.IEnumerator zoomWithScaleAndPosition(Vector3 scale, Vector3 position)
	{
		if (inBoxBehaviour != null)
		{
			// UnLock runs when this coroutine reaches its end or a pinch stops it.
			inBoxBehaviour.Lock();
		}
		
		
		if (transform.localScale != scale)
		{
			float costant = 3;
			Vector3 nowPosition = transform.position;
			Vector3 nowScale = transform.localScale;
			
			yield return null;
	
			float oldTime = Time.time;
			while ((Time.time - oldTime) * costant <= 1)
			{
				transform.localScale = Interpolate.Vector3Interpolation(new Interpolate.Interpolation(Interpolate.EaseOutCubic), nowScale, scale, (Time.time - oldTime) * costant);
				transform.position = Interpolate.Vector3Interpolation(new Interpolate.Interpolation(Interpolate.EaseOutCubic), nowPosition, position, (Time.time - oldTime) * costant);
				yield return new WaitForSeconds(0.01f);
			}

		}

		transform.position = position;
		transform.localScale = scale;
		
		SendAction(EndZoomEvent, null);

		if (inBoxBehaviour != null)
		{
			inBoxBehaviour.UnLock();
		}
		
		yield break;
	}

	//if the scale is identical to initial scale
	/// <summary>
	/// Determines whether this instance is initial scale.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is initial scale; otherwise, <c>false</c>.
	/// </returns>
	public bool IsInitialScale()
	{
		
		// Unity's Vector3 comparison allows tiny float differences.
		if (transform.localScale != initialScale)
		{
			return false;
		}
		
		return true;
	}

	//if mode scaleLimitActive is active
	private float scaleLimit(float scaleFactor)
	{
		if (scaleLimitActive == false)
		{
			return scaleFactor;
		}

		// With zoomReturnMin, values between min/2 and min pass through so a release can spring
		// back. For example, with min 1 and max 3: 0.7 becomes 1 without it, stays 0.7 with it,
		// 0.3 becomes 0.5, and 4 becomes 3.
		if (scaleFactor < scaleLimitMin && zoomReturnMin == false)
		{
			return scaleLimitMin;
		}
		else if (scaleFactor < scaleLimitMin / 2 && zoomReturnMin == true)
		{
			return scaleLimitMin / 2;
		}
		else if (scaleFactor > scaleLimitMax)
		{
			return scaleLimitMax;
		}

		return scaleFactor;
	}

	//sends an action to its listeners
	private bool SendAction(ZoomAction nextAction, TouchSample[] touch)
	{
		if (nextAction == null)
		{
			return false;
		}

		nextAction(this, touch);
		return true;
	}

}
