/*
 * Drives the Base scene through the StandIn helpers and checks the video section: the DJ mini-app,
 * the discs and their movies, the episode tiles with their unlock keyboard, and the hook that
 * closes the panel. Each test starts from Base, and most then open the section with a downward
 * drag. Results are read from scene objects, PlayerPrefs and StandIn.Log. A tile is made to look
 * locked by storing 0 for its episode and swapping its children before it is tapped. Tests that
 * change WiFi or screen size put the defaults back in finally blocks so later tests in the
 * collection start from them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit runs the tests of one collection one at a time, and these share StandIn's state with the
/// weather tests in the same collection.
/// </summary>
[Collection("engine")]
public class VideoTests
{
	// Base at its second launch (no first-launch popup in the way).
	static void Base()
	{
		StandIn.Reset();
		Scenes.RegisterAll();
		HostData.Fresh();
		StandIn.LoadLevel("Base");
		StandIn.Frames(2);
		// The second load comes after HostData.Fresh and a first run, so whatever that first run
		// stores is already there.
		StandIn.LoadLevel("Base");
		StandIn.Frames(2);
	}

	// The video section pulled down by its hook.
	static GameObject Open()
	{
		// The drag is 300 pixels downward, and the 1.5 seconds let the section settle before
		// Telone is looked up.
		StandIn.Drag("videoSwipe", 0, -300);
		StandIn.Wait(1.5f);
		return StandIn.Find("Telone");
	}

	static GameObject Section()
	{
		Base();
		return Open();
	}

	static GestoreAnimazioniBaz Baz()
	{
		return (GestoreAnimazioniBaz)StandIn.Find("Baz").GetComponent(typeof(GestoreAnimazioniBaz));
	}

	static List<Transform> Discs()
	{
		// Direct children of allCd in hierarchy order, so index 0 is the first disc.
		return StandIn.Find("allCd").transform.Cast<Transform>().ToList();
	}

	static List<int> DiscsOn()
	{
		// Discs without ButtonClickedEreditaCdClick are dropped, so the result lists only the
		// numbers of discs that are on, in child order: {1, 2, 3} on a fresh section.
		return Discs().Select(t => (ButtonClickedEreditaCdClick)t.GetComponent(typeof(ButtonClickedEreditaCdClick))).Where(c => c != null).Select(c => c.number).ToList();
	}

	static void Panel()
	{
		StandIn.Tap("Code");
		StandIn.Frames(2);
	}

	static bool Shows(GameObject tile, string state)
	{
		// Reads the child's own active flag; if the tile has no child of that name, transform.Find
		// gives null and this throws.
		return tile.transform.Find(state).gameObject.active;
	}

	// Every tile comes unlocked in this build: one is shown locked as a stored 0 past its date shows it,
	// then a tap on it opens the keyboard.
	static GameObject Locked(int episode)
	{
		PlayerPrefs.SetInt("PuntataUnlock" + episode, 0);
		GameObject tile = StandIn.Find("PuntataUnlock" + episode);
		tile.transform.Find("codeSbloccato").gameObject.active = false;
		tile.transform.Find("codeBloccato").gameObject.active = true;
		// The tap comes only after the stored 0 and the swapped children are both in place.
		StandIn.Tap(tile);
		StandIn.Frames(2);
		return tile;
	}

	static void Type(string code)
	{
		// Each character is tapped as the key object of the same name; an empty code taps only
		// 1Invio.
		foreach (char c in code)
			StandIn.Tap(c.ToString());
		StandIn.Tap("1Invio");
		StandIn.Wait(1.2f);
	}

	[Fact]
	public void TheDjDancesThenPlaysALineAndASongAndTurnsTheLightsOff()
	{
		Base();
		// Two rightward drags of 300 pixels, then 3 seconds, before the miniApp is tapped.
		StandIn.Drag("PianoTouch", 300, 0);
		StandIn.Drag("PianoTouch", 300, 0);
		StandIn.Wait(3);
		StandIn.Tap("miniApp");
		StandIn.Wait(1);
		// Just after the tap the lights are at full scale, the equalizer animates and Baz's menu
		// is held; after 8 seconds all of this has been undone.
		Assert.Equal(Vector3.one, StandIn.Find("pulsanteOn").transform.localScale);
		Assert.Equal(Vector3.one, StandIn.Find("onOn").transform.localScale);
		Assert.True(StandIn.Find("equalizzatore_0").animation.isPlaying);
		Assert.False(Baz().CanIOpenMenu());
		StandIn.Wait(8);

		Assert.True(Baz().CanIOpenMenu());
		Assert.Contains(StandIn.Log, l => l.StartsWith("audio: dj_"));
		// The last audio line must be a branieartisti_ clip, so the song comes after the dj_ line.
		Assert.StartsWith("audio: branieartisti_", StandIn.Log.Last(l => l.StartsWith("audio: ")));
		foreach (string luce in new[] { "pulsanteOn", "onOn", "airOn" })
			Assert.Equal(Vector3.zero, StandIn.Find(luce).transform.localScale);
		Assert.False(StandIn.Find("equalizzatore_0").animation.isPlaying);
	}

	[Fact]
	public void TheSectionComesWithItsDiscsAndADiscPlaysItsMovie()
	{
		Section();
		// All 13 discs are built, but only 1 to 3 carry the click component on a fresh save.
		Assert.Equal(13, Discs().Count);
		Assert.Equal(new[] { 1, 2, 3 }, DiscsOn());
		Assert.False(Baz().CanIOpenMenu());
		StandIn.Tap(Discs()[1].gameObject);
		Assert.Contains(StandIn.Log, l => l.StartsWith("movie: ") && l.EndsWith("/bazesorcista.mp4"));
		StandIn.Tap("PuntoDomanda");
		Assert.NotNull(StandIn.Find("PopUpVideo(Clone)"));
		StandIn.Tap("YouBaz");
		Assert.Contains("url: http://video.example/user/channel", StandIn.Log);
	}

	[Fact]
	public void RightCodeUnlocksItsEpisodeAndRefreshesTheDiscs()
	{
		Section();
		Panel();
		Locked(6);
		Assert.NotNull(StandIn.Find("TastieraSblocco(Clone)"));
		Type("FRAGILE");

		// The stored 1 replaces the 0 that Locked wrote.
		Assert.Equal(1, PlayerPrefs.GetInt("PuntataUnlock6"));
		Assert.NotNull(StandIn.Find("PopUpcodeEsatto6(Clone)"));
		Assert.Null(StandIn.Find("BazCode(Clone)"));
		Assert.Null(StandIn.Find("TastieraSblocco(Clone)"));
		Assert.Equal(13, Discs().Count);
		// After the panel has stored 1 for episodes 5 to 9, as the tiles test checks, every disc
		// from 1 to 13 is on.
		Assert.Equal(Enumerable.Range(1, 13), DiscsOn());
	}

	[Fact]
	public void DiscsPastTheThirdComeOnInPairsByTheirEpisode()
	{
		Base();
		PlayerPrefs.SetInt("PuntataUnlock6", 1);
		PlayerPrefs.SetInt("PuntataUnlock7", 2);
		PlayerPrefs.SetInt("PuntataUnlock9", 1);
		Open();
		// Episode n turns on discs 2n−6 and 2n−5: 6 gives 6 and 7, 9 gives 12 and 13, while 7
		// stored as 2 turns none on.
		Assert.Equal(new[] { 1, 2, 3, 6, 7, 12, 13 }, DiscsOn());
		// Every disc keeps its number label, whether it is on or not.
		Assert.Equal(Enumerable.Range(1, 13).Select(n => "" + n), Discs().Select(t => ((TextMesh)t.Find("number").GetComponent(typeof(TextMesh))).text));
	}

	[Fact]
	public void WithoutWiFiADiscShowsPopUpWifiInsteadOfTheMovie()
	{
		Section();
		try
		{
			// Restored in finally so a failed assert cannot leave WiFi off for later tests.
			StandIn.WiFi = false;
			StandIn.Tap(Discs()[0].gameObject);
			Assert.NotNull(StandIn.Find("PopUpWifi(Clone)"));
			Assert.DoesNotContain(StandIn.Log, l => l.StartsWith("movie: "));
		}
		finally
		{
			StandIn.WiFi = true;
		}
	}

	// The hook's travel is summed from where it is touched: pulled up less than 100 pixels the panel
	// stays; past 100 it goes and Baz is free.
	[Fact]
	public void TheHookPulledUpPastAHundredPixelsClosesThePanel()
	{
		Section();
		Vector2 p = StandIn.ScreenPointOf(StandIn.Find("Gancio"));
		// The hook must start in this band of screen height for the 95 and 105 pixel moves below.
		Assert.InRange(p.y, 50, 90);
		// A Began touch, then a Stationary one held for 0.6 seconds, fixes the point from which
		// travel is summed.
		StandIn.SetTouches(StandIn.MakeTouch(0, p, TouchPhase.Began, Vector2.zero));
		StandIn.Frame();
		StandIn.SetTouches(StandIn.MakeTouch(0, p, TouchPhase.Stationary, Vector2.zero));
		StandIn.Wait(0.6f);
		StandIn.SetTouches(StandIn.MakeTouch(0, new Vector2(p.x, p.y + 95), TouchPhase.Moved, Vector2.zero));
		StandIn.Wait(0.3f);
		// After 95 pixels the panel is still at -13.45, the y it opens at on the default 960×640
		// screen.
		Assert.Equal(-13.45f, StandIn.Find("PannelToMove").transform.localPosition.y);
		StandIn.SetTouches(StandIn.MakeTouch(0, new Vector2(p.x, p.y + 105), TouchPhase.Moved, Vector2.zero));
		StandIn.Wait(0.3f);
		StandIn.SetTouches(StandIn.MakeTouch(0, new Vector2(p.x, p.y + 105), TouchPhase.Ended, Vector2.zero));
		StandIn.Frame();
		// No touches during the wait, so no finger is left down while the panel goes.
		StandIn.SetTouches();
		StandIn.Wait(1.5f);
		Assert.Null(StandIn.Find("Telone"));
		Assert.True(Baz().CanIOpenMenu());
	}

	/// <summary>
	/// The 960×640 screen gets scale 0.98 and hook y -13.45; the taller 640×1136 gets 0.7 and
	/// -8.79; the curtain's y is 0.055 on both.
	/// </summary>
	[Theory]
	[InlineData(960, 640, 0.98f, -13.45f)]
	[InlineData(640, 1136, 0.7f, -8.79f)]
	public void TallScreensGetTheSmallerCurtainAndSlide(int width, int height, float scale, float hook)
	{
		try
		{
			StandIn.ScreenWidth = width;
			StandIn.ScreenHeight = height;
			GameObject telone = Section();
			Assert.Equal(scale, telone.transform.localScale.x);
			Assert.Equal(0.055f, telone.transform.localPosition.y);
			Assert.Equal(hook, StandIn.Find("PannelToMove").transform.localPosition.y);
			// Held still on the hook, wherever the screen shows it, the panel stays.
			StandIn.Hold("Gancio", 1);
			StandIn.Wait(1.5f);
			Assert.NotNull(StandIn.Find("Telone"));
		}
		finally
		{
			// The defaults the other tests rely on, such as the hook test's -13.45.
			StandIn.ScreenWidth = 960;
			StandIn.ScreenHeight = 640;
		}
	}

	[Fact]
	public void TilesShowEpisodesFiveToNineUnlockedAndOnlyALockedOneOpensTheKeyboard()
	{
		Section();
		Panel();
		for (int n = 5; n <= 9; n++)
		{
			GameObject tile = StandIn.Find("PuntataUnlock" + n);
			Assert.Equal("PUNTATA " + n, ((TextMesh)tile.GetComponent(typeof(TextMesh))).text);
			Assert.Equal(1, PlayerPrefs.GetInt("PuntataUnlock" + n));
			Assert.True(Shows(tile, "codeSbloccato") && !Shows(tile, "codeBloccato") && !Shows(tile, "codeInvisibile"));
		}
		// Tile 8 as stored, unlocked, opens no keyboard; only after Locked(8) does it open the
		// keyboard and the PopUpInserisciCode popup.
		StandIn.Tap("PuntataUnlock8");
		Assert.Null(StandIn.Find("TastieraSblocco(Clone)"));
		Locked(8);
		Assert.NotNull(StandIn.Find("TastieraSblocco(Clone)"));
		Assert.NotNull(StandIn.Find("PopUpInserisciCode(Clone)"));
	}

	// Two ringtones come with episodes 6 and 8, one with 9, on top of the default 2.
	[Fact]
	public void EachEpisodeCodeAddsItsRingtones()
	{
		Section();
		string[] codici = { "ADRIANA", "FRAGILE", "PIEDI", "BAZOOKA", "DOLBAZSURROUND" };
		// Expected counts after episodes 5 to 9: 2 (the default, which GetInt also falls back to),
		// 4, 4, 6 and 7.
		int[] suonerie = { 2, 4, 4, 6, 7 };
		for (int i = 0; i < 5; i++)
		{
			// The panel is reopened each round because a right code closes it, as the BazCode
			// check in the right-code test shows.
			Panel();
			Locked(i + 5);
			Type(codici[i]);
			Assert.NotNull(StandIn.Find("PopUpcodeEsatto" + (i + 5) + "(Clone)"));
			Assert.Equal(suonerie[i], PlayerPrefs.GetInt("numeroSuonerie", 2));
		}
	}

	[Fact]
	public void AWrongCodeShowsItsPopupAndAnEmptyOneIsNotSent()
	{
		Section();
		Panel();
		GameObject tile = Locked(7);
		// An empty code taps only Invio: the keyboard stays and no error popup appears.
		Type("");
		Assert.NotNull(StandIn.Find("TastieraSblocco(Clone)"));
		Assert.Null(StandIn.Find("PopUpInserisciCodeErrato(Clone)"));
		// Differs by one letter from PIEDI, the code that episode 7 takes in the ringtones test;
		// it closes the keyboard, shows the error popup and leaves 0 stored.
		Type("PIEDE");
		Assert.NotNull(StandIn.Find("PopUpInserisciCodeErrato(Clone)"));
		Assert.Null(StandIn.Find("TastieraSblocco(Clone)"));
		Assert.Equal(0, PlayerPrefs.GetInt("PuntataUnlock7"));
		Assert.True(Shows(tile, "codeBloccato"));
	}
}
