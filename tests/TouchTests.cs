using System.Linq;
using UnityEngine;
using Xunit;

// The touch library through its example scene (64 pixels a unit): the camera's FingerManagerEvolution,
// driven by a FingerManagerPrecedence, hands touches to each object's TouchableBehavior.
[Collection("engine")]
public class TouchTests
{
	static void Fresh()
	{
		StandIn.Reset();
		Scenes.RegisterAll();
		HostData.Fresh();
		StandIn.LoadLevel("Touch");
		StandIn.Frames(2);
	}

	static int Said(string line)
	{
		// The count is by prefix, so "Swipe: swipe (" matches every swipe line but not the cancel
		// lines.
		return StandIn.Log.Count(l => l.StartsWith("debug: " + line));
	}

	static Vector3 At(string name)
	{
		return StandIn.Find(name).transform.position;
	}

	static void Step(params Touch[] touches)
	{
		StandIn.SetTouches(touches);
		StandIn.Frame();
	}

	static Touch T(int finger, Vector2 p, TouchPhase phase)
	{
		return StandIn.MakeTouch(finger, p, phase, Vector2.zero);
	}

	[Fact]
	public void ButtonClickGoesThroughFingerManagerEvolution()
	{
		Fresh();
		StandIn.Tap("Button");
		Assert.Equal(1, Said("Button: press"));
		Assert.Equal(1, Said("Button: click"));
		Assert.Equal(1, Said("Button: action CLOSE"));
		Assert.Equal(Vector3.one, StandIn.Find("Button").transform.localScale);
		// After the click, the precedence manager keeps Button as its last object.
		Assert.Same(StandIn.Find("Button"), StandIn.Find("TouchCamera").GetComponent<FingerManagerPrecedence>().lastObject);
	}

	[Fact]
	public void ButtonCancelsPastItsReactionTimeOrDistance()
	{
		Fresh();
		// A 1.5 s hold and a 40 px drag each cancel; a 0.5 s hold and a 10 px drag stay within
		// reaction time and distance and click, so there are two of each.
		StandIn.Hold("Button", 1.5f);
		StandIn.Drag("Button", 40, 0);
		Assert.Equal(2, Said("Button: cancel"));
		StandIn.Hold("Button", 0.5f);
		StandIn.Drag("Button", 10, 0);
		Assert.Equal(2, Said("Button: click"));
	}

	[Fact]
	public void TwoFingersFallBackToTheOneFingerHandlerAndANewHandlerFakesACancel()
	{
		Fresh();
		Vector2 p = StandIn.ScreenPointOf(StandIn.Find("Button")), d = new Vector2(10, 0);
		// Two fingers on Button in the same frames still give one click through the one-finger
		// handler, and the empty Step lets the release be handled.
		Step(T(0, p, TouchPhase.Began), T(1, p + d, TouchPhase.Began));
		Step(T(0, p, TouchPhase.Ended), T(1, p + d, TouchPhase.Ended));
		Step();
		Assert.Equal(1, Said("Button: click"));
		p = StandIn.ScreenPointOf(StandIn.Find("Drag"));
		Step(T(0, p, TouchPhase.Began));
		// A second finger landing while the first holds Drag logs a fake cancel for finger 1 and
		// ends the drag once.
		Step(T(0, p, TouchPhase.Stationary), T(1, p + d, TouchPhase.Began));
		Assert.Equal(1, Said("FAKE CANCEL FOR: 1"));
		Assert.Equal(1, Said("Drag: drag end"));
		// With the new handler in charge, the two-finger move leaves Drag near x -3.
		Step(T(0, p + d, TouchPhase.Moved), T(1, p + d * 3, TouchPhase.Moved));
		Assert.Equal(-3, At("Drag").x, 1);
	}

	[Fact]
	public void WithoutMultiTouchOnlyTheFirstTouchCountsAndDisablingCancelsHeldTouches()
	{
		Fresh();
		FingerManagerEvolution fingers = StandIn.Find("TouchCamera").GetComponent<FingerManagerEvolution>();
		fingers.multiTouch = false;
		// Button is moved away so the touches on Drag can't reach it.
		StandIn.Find("Button").transform.position = new Vector3(-7.5f, -5, 0);
		Vector2 p = StandIn.ScreenPointOf(StandIn.Find("Drag"));
		// With multiTouch off, fingers 1 and 2 both begin on Drag but only one counts, and Button
		// is never pressed.
		Step(T(1, p, TouchPhase.Began), T(2, p, TouchPhase.Began));
		Step(T(1, p, TouchPhase.Stationary), T(2, p, TouchPhase.Stationary));
		Assert.Equal(0, Said("Button: press"));
		// Disabling the manager ends the held drag exactly once within two frames.
		fingers.SetEnable(false);
		StandIn.Frames(2);
		Assert.Equal(1, Said("Drag: drag end"));
	}

	[Fact]
	public void AnObjectWithNoHandlerForItsTouchesLeavesTheOthersWorking()
	{
		Fresh();
		// The Blocker has a bare TouchableBehavior, and tapping it must not stop the next tap on
		// Button from clicking.
		Build.Add<TouchableBehavior>(Build.Box(null, "Blocker", new Vector3(4.5f, 0, 0), Vector3.one, "Untagged", 0));
		StandIn.Tap("Blocker");
		StandIn.Tap("Button");
		Assert.Equal(1, Said("Button: click"));
	}

	[Fact]
	public void DragsKeepTheirBoundsAndGlideAfterARelease()
	{
		Fresh();
		// 128 px is 2 units at 64 px a unit.
		StandIn.Drag("Drag", 128, 0);
		Assert.Equal(-1, At("Drag").x, 1);
		// DragInBox glides to its edge at x 1; a 32 px drag back glides further left but stays at
		// or right of 0.
		StandIn.Drag("DragInBox", 300, 0);
		StandIn.Wait(1);
		Assert.Equal(1, At("DragInBox").x, 1);
		StandIn.Drag("DragInBox", -32, 0);
		float released = At("DragInBox").x;
		StandIn.Wait(1);
		Assert.InRange(At("DragInBox").x, 0, released - 0.05f);
		// DragBox glides on after a 16 px drag but stops at -1.5, where a long drag also leaves
		// it.
		StandIn.Drag("DragBox", 16, 0);
		released = At("DragBox").x;
		StandIn.Wait(3);
		Assert.InRange(At("DragBox").x, released + 0.05f, -1.5f);
		StandIn.Drag("DragBox", 300, 0);
		StandIn.Wait(3);
		Assert.Equal(-1.5f, At("DragBox").x, 1);
		// DragOutBox may be dragged past x 7, out of its box, and it comes back to 5.5.
		StandIn.Drag("DragOutBox", 200, 0);
		Assert.True(At("DragOutBox").x > 7);
		StandIn.Wait(1);
		Assert.Equal(5.5f, At("DragOutBox").x, 1);
		// A diagonal drag leaves InBox at (-6, 0).
		StandIn.Drag("InBox", 100, 60);
		StandIn.Wait(1);
		Assert.Equal(-6, At("InBox").x, 1);
		Assert.Equal(0, At("InBox").y, 1);
	}

	[Fact]
	public void DragOutBoxKeptInItsBoxGlidesOnAtItsReleaseSpeed()
	{
		Fresh();
		DragOutBoxBehaviour outBox = StandIn.Find("DragOutBox").GetComponent<DragOutBoxBehaviour>();
		// With mayExitBounds off and deceleration on, DragOutBox glides on after release but stays
		// at or below 5.4.
		outBox.mayExitBounds = false;
		outBox.deceleration = true;
		StandIn.Drag("DragOutBox", 32, 0);
		float released = At("DragOutBox").x;
		StandIn.Wait(1);
		Assert.InRange(At("DragOutBox").x, released + 0.05f, 5.4f);
	}

	[Fact]
	public void DragsAndSlideStayUnderTheFingerOfATurnedCamera()
	{
		Fresh();
		GameObject eye = StandIn.Find("TouchCamera");
		// A perspective camera turned 30 degrees about y: each object must end within 1.5 px of
		// where the finger lifted, Slide after moving 32 px up and the others after 16 px right.
		eye.camera.orthographic = false;
		eye.transform.rotation = Quaternion.Euler(0, 30, 0);
		// Glide is off on DragBox and DragInBox so they stop where released.
		StandIn.Find("DragBox").GetComponent<DragBoxBehaviour>().deceleration = false;
		StandIn.Find("DragInBox").GetComponent<DragInBoxBehaviour>().deceleration = false;
		foreach (string name in new[] { "Drag", "DragBox", "DragInBox", "DragOutBox", "Slide" })
		{
			Vector2 d = name == "Slide" ? new Vector2(0, 32) : new Vector2(16, 0);
			Vector2 finger = StandIn.ScreenPointOf(StandIn.Find(name)) + d;
			StandIn.Drag(name, d.x, d.y);
			Assert.InRange((StandIn.ScreenPointOf(StandIn.Find(name)) - finger).magnitude, 0, 1.5f);
		}
	}

	[Fact]
	public void SlideGlidesOnAtItsReleaseSpeed()
	{
		Fresh();
		// After a 200 px upward drag, Slide glides on by 0.3 to 1.2 units within a second.
		StandIn.Drag("Slide", 0, 200);
		float released = At("Slide").y;
		StandIn.Wait(1);
		Assert.InRange(At("Slide").y, released + 0.3f, released + 1.2f);
	}

	[Fact]
	public void SlideStaysBetweenItsStartAndItsTop()
	{
		Fresh();
		// Slide won't stay below its start at -4, and after overshooting 5 it comes back to 5.
		StandIn.Drag("Slide", 0, -100);
		StandIn.Wait(1);
		Assert.Equal(-4, At("Slide").y, 1);
		StandIn.Drag("Slide", 0, 1000);
		Assert.True(At("Slide").y > 5);
		StandIn.Wait(1);
		Assert.Equal(5, At("Slide").y, 1);
	}

	[Fact]
	public void SwipeEndsPastItsThresholdAndASlowOneCancels()
	{
		Fresh();
		// A 200 px drag logs one swipe of (120.0, 0.0); of the next two drags, neither swipes and
		// one logs a cancel of (-3.0, 0.0).
		StandIn.Drag("Swipe", 200, 0);
		Assert.Equal(1, Said("Swipe: swipe (120.0, 0.0)"));
		StandIn.Drag("Swipe", 0, -80);
		StandIn.Drag("Swipe", 30, 0);
		Assert.Equal(1, Said("Swipe: swipe ("));
		Assert.Equal(1, Said("Swipe: swipe cancel (-3.0, 0.0)"));
	}

	[Fact]
	public void ZoomKeepsItsLimitsAndADoubleTapTogglesIt()
	{
		Fresh();
		// A 5x pinch stops at 3x, and a 0.2 pinch springs back to 1 within a second.
		StandIn.Pinch("Zoom", 5);
		Assert.Equal(3, StandIn.Find("Zoom").transform.localScale.x, 1);
		StandIn.Pinch("Zoom", 0.2f);
		StandIn.Wait(1);
		Assert.Equal(1, StandIn.Find("Zoom").transform.localScale.x, 1);
		// A double tap zooms to 2, three taps in a row leave it at 2, and a further double tap
		// goes back to 1.
		StandIn.Tap("Zoom");
		StandIn.Tap("Zoom");
		StandIn.Wait(2);
		Assert.Equal(2, StandIn.Find("Zoom").transform.localScale.x, 1);
		for (int i = 0; i < 3; i++)
			StandIn.Tap("Zoom");
		StandIn.Wait(2);
		Assert.Equal(2, StandIn.Find("Zoom").transform.localScale.x, 1);
		StandIn.Tap("Zoom");
		StandIn.Tap("Zoom");
		StandIn.Wait(2);
		Assert.Equal(1, StandIn.Find("Zoom").transform.localScale.x, 1);
	}

	[Fact]
	public void APinchStopsAPendingDoubleTapZoom()
	{
		Fresh();
		StandIn.Tap("Zoom");
		StandIn.Tap("Zoom");
		// A pinch right after a double tap stops the pending toggle, so the scale stays at the
		// pinched 1.5 until the next double tap brings it to 1.
		StandIn.Pinch("Zoom", 1.5f);
		StandIn.Wait(2);
		Assert.Equal(1.5f, StandIn.Find("Zoom").transform.localScale.x, 1);
		StandIn.Tap("Zoom");
		StandIn.Tap("Zoom");
		StandIn.Wait(2);
		Assert.Equal(1, StandIn.Find("Zoom").transform.localScale.x, 1);
	}
}
