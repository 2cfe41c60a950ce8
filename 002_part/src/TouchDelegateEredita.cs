/*
 * Routes gestures on the touched object to components. Swipe and pinch go to the nearest
 * SwipeController or PinchController on the object or its ancestors, while press and release go to
 * a ButtonClicked on the object itself. Every release on an object with a swipe controller also
 * calls deceleration on it. A null object, such as a pinch that started across two objects, is
 * ignored.
 */
using System;
using UnityEngine;
[Serializable]
public class TouchDelegateEredita : TouchDelegate
{
	public override void  swipe ( GameObject obj , Vector3 initialPosition , Vector3 newPosition , float diffTime  ){ if (obj != null)
		{
			SwipeController swipe = searchSwipeController(obj.transform);
			// Passes the step as x and y deltas, plus the seconds since the press.
			if (swipe != null)
				swipe.swipe((newPosition.x - initialPosition.x), (newPosition.y - initialPosition.y), diffTime);
		}
	}
	
	public override void  pinch ( GameObject obj , Vector3 oldPosition1 , Vector3 oldPosition2 , Vector3 newPosition1 , Vector3 newPosition2  ){ if (obj != null)
		{
			PinchController pinch = searchPinchController(obj.transform);
			if (pinch != null)
				pinch.pinch(oldPosition1, oldPosition2, newPosition1, newPosition2);
		}
	}
	
	public override void  releaseWithClick ( GameObject obj  ){ if (obj != null)
		{
			SwipeController swipe = searchSwipeController(obj.transform);
			if (swipe != null)
				swipe.deceleration();
			ButtonClicked scriptButton = (ButtonClicked) obj.GetComponent("ButtonClicked");
			if (scriptButton != null)
				scriptButton.clickIn();
		}
	}
	
	public override void  releaseNoClick ( GameObject obj  ){ if (obj != null)
		{
			SwipeController swipe = searchSwipeController(obj.transform);
			if (swipe != null)
				swipe.deceleration();
			ButtonClicked scriptButton = (ButtonClicked) obj.GetComponent("ButtonClicked");
			if (scriptButton != null)
				scriptButton.releaseIn();
		}
	}
	
	public override void  press ( GameObject obj  ){ if (obj != null)
		{
			SwipeController swipe = searchSwipeController(obj.transform);
			bool result = false;
			if (swipe != null)
				result = swipe.setDeceleration(false);
			// If a swipe controller was found and setDeceleration(false) returns true, the button
			// press is skipped.
			if (!result)
			{
				ButtonClicked scriptButton = (ButtonClicked) obj.GetComponent("ButtonClicked");
				if (scriptButton != null)
					scriptButton.pressIn();
			}
		}
	}
	
	/// <summary>
	/// Recurses up the parent chain and returns null past the root, whose parent is null.
	/// </summary>
	public virtual SwipeController searchSwipeController ( Transform obj  ){ if (obj == null) return null; SwipeController swipe = (SwipeController) obj.GetComponent("SwipeController"); return swipe != null ? swipe : searchSwipeController(obj.transform.parent); }
	
	public virtual PinchController searchPinchController ( Transform obj  ){ if (obj == null) return null; PinchController pinch = (PinchController) obj.GetComponent("PinchController"); return pinch != null ? pinch : searchPinchController(obj.transform.parent); }
}
