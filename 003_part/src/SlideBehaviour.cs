using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Slide behaviour.
///     slide on the vertical axis with the protection beyond self slide.
/// </summary>
[RequireComponent(typeof(TouchableBehavior))]
public class SlideBehaviour : MonoBehaviour
{
	/// <summary>
	/// World offset from the finger's point to the object, taken at touch start. Keeping it stops
	/// the object from jumping so its centre sits under the finger.
	/// </summary>
	private Vector3 distanceToCenter;

	/// <summary>
	/// The camera reference.
	/// </summary>
	public Camera cameraReference;

	/// <summary>
	/// The return to start position.
	///     stabilish if the slide return to the start position after the touch's release 
	/// </summary>
	public bool returnToStartPosition;
	
	private Vector3 startPosition;

	internal delegate void SlideAction(SlideBehaviour dragBehaviour, TouchSample touch);

	/// <summary>
	/// The begin slide event.
	/// </summary>
	internal event SlideAction BeginSlideEvent;

	/// <summary>
	/// The move slide event.
	/// </summary>
	internal event SlideAction MoveSlideEvent;

	/// <summary>
	/// The end slide event.
	/// </summary>
	internal event SlideAction EndSlideEvent;

	private bool began;

	private List<TouchSample> listTouch = new List<TouchSample>();
	private List<float> listTime = new List<float>();

	private float maxDistance;

	private BoxCollider slideCollider;

	private float speed;

	private float cameraDistance;

	private float COSTANT_FACTOR = 3;

	void Start()
	{
		if (cameraReference == null)
		{
			cameraReference = Camera.mainCamera;
		}
	
		TouchableBehavior behavior = GetComponent<TouchableBehavior>();
		behavior.OneFingerEvent += OneFingerFunction;
		startPosition = gameObject.transform.position;

		// A BoxCollider added at runtime is fitted to the object's mesh bounds. Its height sets
		// the slide range below.
		slideCollider = gameObject.AddComponent<BoxCollider>();
	
		// The orthographic size terms cancel, so this is scaled collider height minus start y. For
		// example, size.y 10, scale.y 2 and start y 1 give 19. It is used both as an absolute y
		// limit and, minus start y, as a travel limit.
		maxDistance = slideCollider.size.y * gameObject.transform.localScale.y - cameraReference.orthographicSize + (cameraReference.orthographicSize - startPosition.y);
	}

	private void OneFingerFunction(TouchSample[] touches)
	{
		TouchSample touch = touches[0];
	
		if (touch.phase == TouchPhase.Began)
		{
			began = true;

			// The object's depth along the camera's forward, so ScreenToWorldPoint lands on the
			// object's plane.
			Vector3 cameraToObject = transform.position - cameraReference.transform.position;
			cameraDistance = Vector3.Dot(cameraToObject, cameraReference.transform.forward);

	
			Vector3 screenPoint = cameraReference.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, cameraDistance));
			distanceToCenter = gameObject.transform.position - screenPoint;
			
			listTouch = new List<TouchSample>();
			listTouch.Add(touches[0]);

			listTime = new List<float>();
			listTime.Add(Time.time);

			StopCoroutine("Deceleration");

			SendAction(BeginSlideEvent, touch);
		}
	
		// Moves and releases only act after a Began on this object.
		if (began)
		{
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
			{
				listTouch.Add(touches[0]);
				listTime.Add(Time.time);
				
				// Up to 10 samples are kept for the release speed. Both lists must stay the same
				// length.
				if (listTouch.Count > 10)
				{
					listTouch.RemoveAt(0);
					listTime.RemoveAt(0);
				}
	
	
				Vector3 cameraToObject = transform.position - cameraReference.transform.position;
				cameraDistance = Vector3.Dot(cameraToObject, cameraReference.transform.forward);
		
				Vector3 newPosition = 
						new Vector3(transform.position.x,
									distanceToCenter.y + cameraReference.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, cameraDistance)).y, 
									transform.position.z);

				float distance = (newPosition.y - startPosition.y);
			
				// Above the start the object can't go lower. Subtracting distance puts y exactly
				// at start y.
				if (distance < 0)
				{
					newPosition.y -= distance;
				}
				else if (distance > (maxDistance - startPosition.y))
				{
					newPosition.y = maxDistance;
				}
			
				transform.position = newPosition;

				SendAction(MoveSlideEvent, touch);
			}
		}
		
		if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
		{
			began = false;

			if (returnToStartPosition)
			{
				gameObject.transform.position = startPosition;
			}
			else
			{
				listTouch.Add(touches[0]);
				listTime.Add(Time.time);
				
				if (listTouch.Count > 10)
				{
					listTouch.RemoveAt(0);
					listTime.RemoveAt(0);
				}

				float distance = 0f;
				float time = 0f;
				
				float weightSum = 0f;
				// Later steps weigh more, with weights 1..n. Ten samples give 9 steps and weightSum
				// 45. With fewer than two samples, 0/0 makes speed NaN and no inertia starts.
				for (int i = 0; i < listTouch.Count - 1; i++)
				{
					Vector3 precPosition = cameraReference.ScreenToWorldPoint(new Vector3(listTouch[i].position.x, listTouch[i].position.y, 1));
					Vector3 nextPosition = cameraReference.ScreenToWorldPoint(new Vector3(listTouch[i + 1].position.x, listTouch[i + 1].position.y, 1));
					
					distance += (precPosition.y - nextPosition.y) * (i + 1);
					weightSum += (i + 1);
					time += listTime[i + 1] - listTime[i];
				}
				
				distance = (distance/weightSum) * gameObject.transform.localScale.y;
				// Per second, over the mean interval. A positive value means the finger moved down.
				// Deceleration subtracts it, times the frame's time, from y each frame.
				speed = distance / (time / (listTouch.Count - 1));


				if (Mathf.Abs(speed) > 0.001f)
				{
					StartCoroutine("Deceleration");
				}
			}

			SendAction(EndSlideEvent, touch);
		}
	}

	private System.Collections.IEnumerator Deceleration()
	{
		float oldTime = Time.time;
		Vector3 temp = transform.position;
		float newSpeed = speed;
		float diff = 0;

		// The progress value runs from 0 to 1 over 1/COSTANT_FACTOR seconds, a third of a second
		// with 3. No limit is applied during the glide.
		while ((Time.time - oldTime) * COSTANT_FACTOR < 1.0f)
		 {
			transform.position = temp;
			
			newSpeed = Interpolate.EaseOutCubic(speed, 0, (Time.time - oldTime) * COSTANT_FACTOR);
			
			temp = transform.position;
		
			temp.y -= newSpeed * Time.deltaTime;
			
			diff = temp.y - startPosition.y;
			
			yield return null;
		}

		// Only after the glide does it spring back, to start y if below it, otherwise to
		// maxDistance.
		if (diff < 0 || diff > (maxDistance - startPosition.y))
		{
			float positionNow = transform.position.y;
			float positiontoGo;
			
			if ((positionNow - startPosition.y) < 0)
			{
				positiontoGo = startPosition.y;
			}
			else
			{
				positiontoGo = maxDistance;
			}
			
			oldTime = Time.time;
		
			do
			{
				temp = transform.position;
				
				temp.y = Interpolate.EaseOutExpo(positionNow, positiontoGo, (Time.time - oldTime) * COSTANT_FACTOR);
			
				transform.position = temp;
				
				yield return null;
			}
			while ((Time.time - oldTime) * COSTANT_FACTOR < 1.0f);
		}	          
	}

	/// <summary>
	/// Returns false when the event has no listeners.
	/// </summary>
	private bool SendAction(SlideAction nextAction, TouchSample touch)
	{
		if (nextAction == null)
		{
			return false;
		}

		nextAction(this, touch);
		return true;
	}
}
