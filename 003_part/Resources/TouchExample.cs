/*
 * Subscribes at Start to the events of whichever touch behaviours sit on the same object, and logs
 * each one with the object's name and position at that moment; a zoom end logs the scale instead.
 * Behaviours that are not on the object are skipped, so any mix of them works.
 */
using UnityEngine;

// The touch library's example listener: logs what the behaviours on its object raise, with the
// object's position (or scale for a zoom) at that moment.
public class TouchExample : MonoBehaviour
{
	/// <summary>
	/// GetComponent runs once here, so a behaviour added after Start is never subscribed.
	/// </summary>
	void Start()
	{
		ButtonBehaviour button = GetComponent<ButtonBehaviour>();
		if (button != null)
		{
			button.PressButtonEvent += (b, t) => Say("press");
			button.ClickButtonEvent += (b, t) => Say("click");
			button.CancelButtonEvent += (b, t) => Say("cancel");
		}
		ButtonPressedAction action = GetComponent<ButtonPressedAction>();
		if (action != null)
			action.ClickButton += url => Say("action " + url);
		DragBehaviour drag = GetComponent<DragBehaviour>();
		if (drag != null)
			drag.EndDragEvent += (d, t) => Say("drag end");
		DragInBoxBehaviour inBox = GetComponent<DragInBoxBehaviour>();
		if (inBox != null)
			inBox.EndDragEvent += (d, t) => Say("drag end");
		DragOutBoxBehaviour outBox = GetComponent<DragOutBoxBehaviour>();
		if (outBox != null)
			outBox.EndDragEvent += (d, t) => Say("drag end");
		DragBoxBehaviour box = GetComponent<DragBoxBehaviour>();
		if (box != null)
			box.EndDragEvent += (d, t) => Say("drag end");
		SlideBehaviour slide = GetComponent<SlideBehaviour>();
		if (slide != null)
			slide.EndSlideEvent += (s, t) => Say("slide end");
		SwipeBehaviour swipe = GetComponent<SwipeBehaviour>();
		if (swipe != null)
		{
			swipe.SwipeEndedEvent += (s, t, d) => Say("swipe " + d);
			swipe.SwipeCancelEvent += (s, t, d) => Say("swipe cancel " + d);
		}
		ZoomBehaviour zoom = GetComponent<ZoomBehaviour>();
		if (zoom != null)
			zoom.EndZoomEvent += (z, t) => Debug.Log(name + ": zoom end, scale " + transform.localScale);
	}

	/// <summary>
	/// Position is read when the event fires, so the log shows where the gesture left the object.
	/// </summary>
	void Say(string what)
	{
		Debug.Log(name + ": " + what + ", at " + transform.position);
	}
}
