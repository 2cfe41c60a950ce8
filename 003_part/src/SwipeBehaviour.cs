using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Swipe behavior.
/// If &lt; horizontalyThreshold &amp;&amp; &gt; verticalyThreshold => verticaly
/// If &gt; horizontalyThreshold &amp;&amp; &lt; verticalyThreshold => horizontaly
/// If &gt; horizontalyThreshold &amp;&amp; &gt; verticalyThreshold => horizontaly
/// </summary>
[RequireComponent(typeof(TouchableBehavior))]
public class SwipeBehaviour : MonoBehaviour
{
	
	/// <summary>
	/// The horizontaly threshold.
	///     How long the touch must travel in order to consider that the touch was a glide to the right
	/// </summary>
	public float horizontalyThreshold;
	
	/// <summary>
	/// The verticaly threshold.
	///     How long the touch must travel in order to consider that the touch was a glide upwards
	/// </summary>
	public float verticalyThreshold;


	private TouchSample initialTouch; /// The initial touch

	private bool pressed; /// Touch is pressed 
	
	/// <summary>
	/// The reaction time active.
	///     Active the reaction time (swipes not completed within the reaction time are ignored)
	/// </summary>
	public bool reactionTimeActive = true;
	
	/// <summary>
	/// The reaction time.
	///     The maximum time allowed to complete the swipe
	/// </summary>
	public float reactionTime = 2.0f;

	/// <summary>
	/// direction is the offset from the first touch for moved and ended events. For cancel it is
	/// zero, or the window sum, whose sign is the opposite of the movement.
	/// </summary>
	internal delegate void SwipeAction(SwipeBehaviour swipeBehaviour, TouchSample touches, Vector2 direction);

	/// <summary>
	/// The swipe begin event.
	/// </summary>
	internal event SwipeAction SwipeBeginEvent;

	/// <summary>
	/// The swipe moved event.
	/// </summary>
	internal event SwipeAction SwipeMovedEvent;

	/// <summary>
	/// The swipe cancel event.
	/// </summary>
	internal event SwipeAction SwipeCancelEvent;

	/// <summary>
	/// The swipe ended event.
	/// </summary>
	internal event SwipeAction SwipeEndedEvent;
	
	public float minAcceleration = 0.01f;
	private float oldTime = -1.0f;

	private List<TouchSample> listTouch = new List<TouchSample>();
	private List<float> listTime = new List<float>();

	void Start()
	{
		TouchableBehavior behavior = GetComponent<TouchableBehavior>();
		behavior.OneFingerEvent += OneFingerFunction;
	}

	private void OneFingerFunction(TouchSample[] touches)
	{
		// Every release raises SwipeCancelEvent, also after SwipeEndedEvent fired or when no swipe
		// began.
		if (touches[0].phase == TouchPhase.Canceled || touches[0].phase == TouchPhase.Ended)
		{
			pressed = false;
			SendAction(SwipeCancelEvent, touches[0], new Vector2());
		}
		else if (touches[0].phase == TouchPhase.Began && pressed == false)
		{
			SendAction(SwipeBeginEvent, touches[0], new Vector2(0, 0));
			
			listTouch = new List<TouchSample>();
			listTouch.Add(touches[0]);
			
			listTime = new List<float>();
			listTime.Add(Time.time);
			
			pressed = true;
			initialTouch = touches[0];

			oldTime = Time.time;
		}
		else if (touches[0].phase == TouchPhase.Moved && pressed == true)
		{
			listTouch.Add(touches[0]);
			listTime.Add(Time.time);
			
			if (listTouch.Count > 10)
			{
				listTouch.RemoveAt(0);
				listTime.RemoveAt(0);
			}
			
			float distance = 0f;
			float distanceVertically = 0f;
			float time = 0f;
			
			// The step sums equal the oldest minus the newest sample. Moving x from 100 to 160
			// gives -60.
			for (int i = 0; i < listTouch.Count - 1; i++)
			{

				distance += (listTouch[i].position.x - listTouch[i + 1].position.x);
				distanceVertically += (listTouch[i].position.y - listTouch[i + 1].position.y);
				time += listTime[i + 1] - listTime[i];
			}

			// Seconds per pixel on both axes. For example, 0.2 s over 10 px is 0.02, which is
			// above 0.01, so the swipe is too slow. A zero distance gives infinity and cancels,
			// unless time is also zero, giving NaN, which never cancels.
			if (time / Mathf.Abs(distance) > minAcceleration && time / Mathf.Abs(distanceVertically) > minAcceleration)
			{
				pressed = false;
				SendAction(SwipeCancelEvent, touches[0], new Vector2(distance, distanceVertically));
			}


			if (pressed == true)
			{

				float horizontaly = touches[0].position.x - initialTouch.position.x;
				float verticaly = touches[0].position.y - initialTouch.position.y;

				SendAction(SwipeMovedEvent, touches[0], new Vector2(horizontaly, verticaly));

				// Either axis alone completes the swipe. pressed is cleared even when the swipe
				// was too late, so a late swipe raises nothing.
				if (Mathf.Abs(horizontaly) > horizontalyThreshold || Mathf.Abs(verticaly) > verticalyThreshold)
				{
					pressed = false;

					if (reactionTimeActive == false || (Time.time - oldTime) < reactionTime)
					{
						SendAction(SwipeEndedEvent, touches[0], new Vector2(horizontaly, verticaly));
					}
				}

			}
		
		}
	}

	private bool SendAction(SwipeAction nextAction, TouchSample touch, Vector2 direction)
	{
		if (nextAction == null)
		{
			return false;
		}

		nextAction(this, touch, direction);
		return true;
	}
}
