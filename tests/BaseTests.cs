using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class BaseTests
{
	// Loads Base on a fresh data folder; unless first, the first launch is already behind.
	static GameObject Launch(bool first)
	{
		// The world is reset first, then the scenes are registered and the data folder renewed, so
		// the load below starts from nothing an earlier test left.
		StandIn.Reset();
		Scenes.RegisterAll();
		HostData.Fresh();
		// A throwaway DbAccess records that the first launch is behind; the PopUpAudio check at
		// the end of the first test depends on it.
		if (!first)
			((DbAccess)new GameObject().AddComponent(typeof(DbAccess))).SetEntrataShow();
		StandIn.LoadLevel("Base");
		// Two frames let Base's objects start before Baz is looked up.
		StandIn.Frames(2);
		return StandIn.Find("Baz");
	}

	static bool Idle(GameObject baz)
	{
		// Any one of these four clips playing counts as stand-by.
		return new[] { "rotazioneTesta", "dondola", "sisi", "nono" }.Any(baz.animation.IsPlaying);
	}

	[Fact]
	public void FirstLaunchCallsThenBazReactsAndSwipesChangeHabitat()
	{
		// FlurryInitializer's static initialized flag is cleared by reflection so the ad and
		// onStartSession lines are written again, whatever an earlier test left in it.
		typeof(FlurryInitializer).GetField("initialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		GameObject baz = Launch(true);
		Assert.Contains(StandIn.Log, l => l.StartsWith("ad: "));
		Assert.Contains(StandIn.Log, l => l.StartsWith("analytics: ") && l.Contains("onStartSession"));
		Assert.NotNull(StandIn.Find("PopUpAudio(Clone)"));
		StandIn.Tap("chiudi");
		// The ringing is a looping clip named telefono_ on Rispondi's source; tapping Rispondi
		// swaps in a call_ clip on the same source.
		AudioSource telefono = StandIn.Find("Rispondi").audio;
		Assert.StartsWith("telefono_", telefono.clip.name);
		Assert.True(telefono.isPlaying && telefono.loop);
		StandIn.Tap("Rispondi");
		Assert.StartsWith("call_", telefono.clip.name);
		// Waiting the call clip's length plus 2 s covers the whole call, after which the Telefono
		// clone must be gone.
		StandIn.Wait(telefono.clip.length + 2);
		Assert.Null(StandIn.Find("Telefono(Clone)"));

		StandIn.Tap("testa");
		StandIn.Wait(0.5f);
		Assert.True(baz.animation.IsPlaying("tocco_testa"));
		Assert.Equal("tocco_testa", baz.audio.clip.name);
		// Two taps on pancia in a row give doppioTocco_pancia, not two single reactions.
		StandIn.Tap("pancia");
		StandIn.Tap("pancia");
		StandIn.Wait(0.5f);
		Assert.True(baz.animation.IsPlaying("doppioTocco_pancia"));
		// A 1 s hold is past the long press, so manoDx plays its toccoProlungato clip.
		StandIn.Hold("manoDx", 1);
		Assert.True(baz.animation.IsPlaying("toccoProlungato_manoDx"));

		string prima = "HabitatNormale";
		// Each 300 px right drag moves to the next habitat in this order, back to HabitatNormale,
		// and prima holds the one that must have been destroyed.
		foreach (string habitat in new[] { "HabitatMeteo", "HabitatDj", "HabitatKarate", "HabitatNormale" })
		{
			StandIn.Drag("PianoTouch", 300, 0);
			Assert.NotNull(StandIn.Find(habitat + "(Clone)"));
			Assert.Null(StandIn.Find(prima + "(Clone)"));
			prima = habitat;
		}
		// A Karate clone is expected to outlast the swipe away from HabitatKarate.
		Assert.NotNull(StandIn.Find("Karate(Clone)"));

		// A second launch with the first launch recorded must not show PopUpAudio.
		Launch(false);
		Assert.Null(StandIn.Find("PopUpAudio(Clone)"));
	}

	[Fact]
	public void DoubleTapOnTheMouthDirtiesTheScreenUntilWipedEnough()
	{
		Launch(false);
		StandIn.Tap("bocca");
		StandIn.Tap("bocca");
		StandIn.Wait(0.5f);
		GameObject schermo = StandIn.Find("schermo");
		// While the screen is dirty, time is frozen and Controller is gone; both come back once it
		// is wiped.
		Assert.Equal(0, Time.timeScale);
		Assert.Null(StandIn.Find("Controller"));
		Assert.StartsWith("audio/Schermo_Sporco/schermosporco_", schermo.audio.clip.name);
		Texture2D mask = (Texture2D)schermo.renderer.material.GetTexture("_Mask");
		// The dirt is measured as the sum of the mask's alpha values, so any wipe must lower it.
		float sporco = mask.GetPixels().Sum(c => c.a);
		StandIn.Drag("schermo", 100, 0);
		Assert.True(mask.GetPixels().Sum(c => c.a) < sporco);

		// Every moved frame counts one 25x25 block; the dirt goes only past 150000, after 240 of them.
		for (int i = 1; i < 24; i++)
			StandIn.Drag("schermo", 100, 50);
		// One drag before the loop and 23 in it make 24, still short of the limit; the 25th
		// crosses it, and two frames later schermo is destroyed.
		Assert.NotNull(StandIn.Find("schermo"));
		StandIn.Drag("schermo", 100, 50);
		StandIn.Frames(2);
		Assert.Null(StandIn.Find("schermo"));
		Assert.Equal(1, Time.timeScale);
		Assert.NotNull(StandIn.Find("Controller"));
		Assert.NotNull(StandIn.Find("TouchParticle"));
	}

	[Fact]
	public void TapTimingTellsSingleDoubleAndLongApart()
	{
		GameObject baz = Launch(false);
		// Released after REACTION_CLICK (0.5 s) but before the long press (0.8 s): nothing.
		StandIn.Hold("testa", 0.6f);
		StandIn.Wait(1);
		Assert.False(baz.animation.isPlaying);
		// A second tap after the 0.4 s window is another single tap, not a double.
		StandIn.Tap("testa");
		StandIn.Wait(0.6f);
		StandIn.Tap("testa");
		StandIn.Wait(0.5f);
		Assert.True(baz.animation.IsPlaying("tocco_testa"));
		Assert.False(baz.animation.IsPlaying("doppioTocco_testa"));
		// Gestures off Baz's parts (the habitat's miniApp) make him do nothing.
		baz.animation.Stop();
		StandIn.Hold("miniApp", 1);
		Assert.False(baz.animation.isPlaying);
	}

	[Fact]
	public void StandByComesEightSecondsAfterTheLastTouchAndNotWhileBlocked()
	{
		GameObject baz = Launch(false);
		// No stand-by comes in 40 s without a touch; after a tap none has come by 7.5 s but one
		// has by 8.5 s, bracketing the eight seconds.
		StandIn.Wait(40);
		Assert.False(Idle(baz));
		StandIn.Tap("testa");
		StandIn.Wait(7.5f);
		Assert.False(Idle(baz));
		StandIn.Wait(1);
		Assert.True(Idle(baz));

		// With Baz's animations blocked through BloccaAnimazioni, 9 s pass with no stand-by.
		baz.animation.Stop();
		((GestoreAnimazioniBaz)baz.GetComponent(typeof(GestoreAnimazioniBaz))).BloccaAnimazioni();
		StandIn.Wait(9);
		Assert.False(Idle(baz));
	}

	[Fact]
	public void SwipesChangeHabitatOnlyPastTheirThresholdAndWhenBazIsFree()
	{
		Launch(false);
		// A 180 px drag is short of the threshold, while 300 px switches in either direction: left
		// to HabitatKarate, right back to HabitatNormale.
		StandIn.Drag("PianoTouch", 180, 0);
		Assert.NotNull(StandIn.Find("HabitatNormale(Clone)"));
		StandIn.Drag("PianoTouch", -300, 0);
		Assert.NotNull(StandIn.Find("HabitatKarate(Clone)"));
		StandIn.Drag("PianoTouch", 300, 0);
		Assert.NotNull(StandIn.Find("HabitatNormale(Clone)"));
		((GestoreAnimazioniBaz)StandIn.Find("Baz").GetComponent(typeof(GestoreAnimazioniBaz))).BloccaAnimazioni();
		// With Baz blocked, a full swipe changes nothing.
		StandIn.Drag("PianoTouch", 300, 0);
		Assert.NotNull(StandIn.Find("HabitatNormale(Clone)"));
	}

	[Fact]
	public void ButtonsClickOnlyOnAQuickReleaseOnThem()
	{
		Launch(false);
		// Neither a 0.6 s hold nor a drag off the button opens the help popup; a plain tap does.
		StandIn.Hold("?", 0.6f);
		StandIn.Drag("?", 150, 0);
		Assert.Null(StandIn.Find("PopUpTutorialCredits_normale(Clone)"));
		StandIn.Tap("?");
		Assert.NotNull(StandIn.Find("PopUpTutorialCredits_normale(Clone)"));
	}

	// Each swipe names the part of Baz (layer 9) under the finger once it starts; a slow one names one
	// and fires nothing.
	[Fact]
	public void ASwipeNamesItsOwnPartNotTheOneOfAnEarlierSlowSwipe()
	{
		GameObject baz = Launch(false);
		// Two extra layer-9 boxes, destra to the right and alto above, give each swipe a part of
		// its own to name.
		Build.Box(baz, "destra", new Vector3(4.5f, 0, 0), new Vector3(3, 2, 0.1f), "Untagged", 9);
		Build.Box(baz, "alto", new Vector3(0, 4, 0), new Vector3(3, 2, 0.1f), "Untagged", 9);
		// The 3.5 s still hold starting over destra must not change habitat, and the upward drag
		// that follows must name alto, not destra.
		StandIn.Hold("PianoTouch", 3.5f, "destra");
		Assert.NotNull(StandIn.Find("HabitatNormale(Clone)"));
		StandIn.Drag("PianoTouch", 0, 300);
		Assert.True(baz.animation.IsPlaying("swipeSu_alto"));
	}
}
