using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class VideoTests
{
	// Base at its second launch (no first-launch popup), the video section pulled down by its hook.
	static GameObject Section()
	{
		StandIn.Reset();
		Scenes.RegisterAll();
		HostData.Fresh();
		StandIn.LoadLevel("Base");
		StandIn.Frames(2);
		StandIn.LoadLevel("Base");
		StandIn.Frames(2);
		if (StandIn.Find("videoSwipe") == null)
			VideoPrefabs.AddVideoSwipe();
		StandIn.Drag("videoSwipe", 0, -300);
		StandIn.Wait(1.5f);
		return StandIn.Find("Telone");
	}

	static GestoreAnimazioniBaz Baz()
	{
		return (GestoreAnimazioniBaz)StandIn.Find("Baz").GetComponent(typeof(GestoreAnimazioniBaz));
	}

	static List<Transform> Discs()
	{
		return StandIn.Find("allCd").transform.Cast<Transform>().ToList();
	}

	static List<int> DiscsOn()
	{
		return Discs().Select(t => (ButtonClickedEreditaCdClick)t.GetComponent(typeof(ButtonClickedEreditaCdClick))).Where(c => c != null).Select(c => c.number).ToList();
	}

	static ButtonClickedEreditaBazCode Panel()
	{
		StandIn.Tap("Code");
		StandIn.Frames(2);
		return (ButtonClickedEreditaBazCode)StandIn.Find("codex").GetComponent(typeof(ButtonClickedEreditaBazCode));
	}

	static bool Shows(GameObject tile, string state)
	{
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
		StandIn.Tap(tile);
		StandIn.Frames(2);
		return tile;
	}

	static void Type(string code)
	{
		foreach (char c in code)
			StandIn.Tap(c.ToString());
		StandIn.Tap("1Invio");
	}

	[Fact]
	public void TheDjDancesThenPlaysALineAndASongAndTurnsTheLightsOff()
	{
		StandIn.Reset();
		Scenes.RegisterAll();
		HostData.Fresh();
		StandIn.LoadLevel("Base");
		StandIn.Frames(2);
		StandIn.LoadLevel("Base");
		StandIn.Frames(2);
		StandIn.Drag("PianoTouch", 300, 0);
		StandIn.Drag("PianoTouch", 300, 0);
		GameObject disco = StandIn.Find("HabitatDj(Clone)");
		if (disco.GetComponent(typeof(BazAmMiniApp)) == null)
			VideoPrefabs.AddDisco(disco);
		StandIn.Wait(3);
		StandIn.Tap("miniApp");
		StandIn.Wait(1);
		Assert.Equal(Vector3.one, StandIn.Find("pulsanteOn").transform.localScale);
		Assert.Equal(Vector3.one, StandIn.Find("onOn").transform.localScale);
		Assert.True(StandIn.Find("equalizzatore_0").animation.isPlaying);
		Assert.False(Baz().CanIOpenMenu());
		StandIn.Wait(8);

		Assert.True(Baz().CanIOpenMenu());
		Assert.Contains(StandIn.Log, l => l.StartsWith("audio: dj_"));
		Assert.StartsWith("audio: branieartisti_", StandIn.Log.Last(l => l.StartsWith("audio: ")));
		foreach (string luce in new[] { "pulsanteOn", "onOn", "airOn" })
			Assert.Equal(Vector3.zero, StandIn.Find(luce).transform.localScale);
		Assert.False(StandIn.Find("equalizzatore_0").animation.isPlaying);
	}

	[Fact]
	public void TheSectionComesWithItsDiscsAndADiscPlaysItsMovie()
	{
		Section();
		Assert.Equal(13, Discs().Count);
		Assert.Equal(new[] { 1, 2, 3 }, DiscsOn());
		Assert.False(Baz().CanIOpenMenu());
		StandIn.Tap(Discs()[1].gameObject);
		Assert.Contains("movie: http://download.videohost.example/MiniBaz/Video/bazesorcista.mp4", StandIn.Log);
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
		StandIn.Wait(1.2f);

		Assert.Equal(1, PlayerPrefs.GetInt("PuntataUnlock6"));
		Assert.NotNull(StandIn.Find("PopUpcodeEsatto6(Clone)"));
		Assert.Null(StandIn.Find("BazCode(Clone)"));
		Assert.Null(StandIn.Find("TastieraSblocco(Clone)"));
		Assert.Equal(13, Discs().Count);
		Assert.Equal(Enumerable.Range(1, 13), DiscsOn());
	}
}
