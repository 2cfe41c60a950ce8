using UnityEngine;
using Make = Build;

// The touch library's example scene: an orthographic camera (64 pixels a unit on the 960 x 640 screen)
// whose FingerManagerEvolution, driven by a FingerManagerPrecedence, hands the touches to one object for
// each behaviour; each object's TouchExample logs what its behaviours raise.
public static class TouchScene
{
	public static void Build()
	{
		GameObject eye = new GameObject("TouchCamera");
		eye.tag = "MainCamera";
		eye.transform.position = new Vector3(0, 0, -10);
		Camera camera = Make.Add<Camera>(eye);
		camera.orthographic = true;
		FingerManagerEvolution fingers = Make.Add<FingerManagerEvolution>(eye);
		fingers.cam = camera;
		fingers.enabledTouch = true;
		FingerManagerPrecedence precedence = Make.Add<FingerManagerPrecedence>(eye);
		precedence.fingerManagerPrecedence.Add(fingers);
		precedence.nonBlockingFilter = new GameObject[0];

		// Clicks within 1 s and 20 pixels of the press; pressed, it shrinks.
		ButtonBehaviour button = Make.Add<ButtonBehaviour>(Item("Button", -6, 3.5f, Vector3.one));
		button.reactionTimeActive = true;
		button.distanceThresholdActive = true;
		button.distanceThreshold = 20;
		button.scaleEffectActive = true;
		button.scaleFactor = 0.9f;
		Make.Add<ButtonPressedAction>(button.gameObject);

		Make.Add<DragBehaviour>(Item("Drag", -3, 3.5f, Vector3.one)).dragColliderRadius = 0.5f;

		// Wider than its frame: it keeps the frame covered, x from 0 to 1, and glides on x.
		DragInBoxBehaviour inBox = Make.Add<DragInBoxBehaviour>(Item("DragInBox", 0.5f, 3.5f, new Vector3(3, 1.5f, 1)));
		inBox.center = new Vector3(0.5f, 3.5f, 0);
		inBox.size = new Vector3(2, 1, 0);
		inBox.deceleration = true;

		// May leave its box while dragged, and eases back inside on release.
		DragOutBoxBehaviour outBox = Make.Add<DragOutBoxBehaviour>(Item("DragOutBox", 4.5f, 3.5f, Vector3.one));
		outBox.gizmoCenter = new Vector3(4.5f, 3.5f, 0);
		outBox.gizmoSize = new Vector3(3, 2, 0);
		outBox.mayExitBounds = true;

		// Dragged anywhere, it returns to the centre of its box on release.
		GameObject back = Item("InBox", -6, 0, Vector3.one);
		Make.Add<DragBehaviour>(back);
		InBoxBehaviour inBoxReturn = Make.Add<InBoxBehaviour>(back);
		inBoxReturn.center = new Vector3(-6, 0, 0);
		inBoxReturn.size = new Vector3(2, 2, 0);

		// Kept inside its box while dragged (the drag ends when the finger leaves it), glides on x.
		DragBoxBehaviour box = Make.Add<DragBoxBehaviour>(Item("DragBox", -2.5f, 0, Vector3.one));
		box.GizmoCenter = new Vector3(-2.5f, 0, 0);
		box.GizmoSize = new Vector3(3, 3, 0);
		box.mayExitBounds = false;
		box.deceleration = true;

		// A swipe of 100 pixels either way within 2 s.
		SwipeBehaviour swipe = Make.Add<SwipeBehaviour>(Item("Swipe", 1.5f, 0, new Vector3(1.5f, 1.5f, 1)));
		swipe.horizontalyThreshold = 100;
		swipe.verticalyThreshold = 100;

		// Behind the others; pinched between 1 and 3 times its size, a double tap zooms it to 2 and back.
		ZoomBehaviour zoom = Make.Add<ZoomBehaviour>(Item("Zoom", -3, -3, new Vector3(2, 2, 1)));
		zoom.transform.position = new Vector3(-3, -3, 2);
		zoom.scaleLimitActive = true;
		zoom.scaleLimitMin = 1;
		zoom.scaleLimitMax = 3;
		zoom.numbertouchActive = true;

		// Slides up from y -4 to 5 (its own collider, of unit size, sets the range).
		GameObject slide = Make.Child(null, "Slide", new Vector3(6.8f, -4, 0));
		Make.Add<SlideBehaviour>(slide);
		Make.Add<TouchExample>(slide);
	}

	static GameObject Item(string name, float x, float y, Vector3 size)
	{
		GameObject go = Make.Box(null, name, new Vector3(x, y, 0), size, "Untagged", 0);
		Make.Add<TouchExample>(go);
		return go;
	}
}
