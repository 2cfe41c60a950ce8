using System;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class AlarmTests
{
	// Base on a fresh data folder; the second launch has no first-launch popup in the way.
	static void Base(bool secondLaunch)
	{
		StandIn.Reset();
		Scenes.RegisterAll();
		HostData.Fresh();
		StandIn.LoadLevel("Base");
		StandIn.Frames(2);
		if (secondLaunch)
		{
			StandIn.LoadLevel("Base");
			StandIn.Frames(2);
		}
	}

	// The panel from the normale habitat's miniApp, its first-time popup closed.
	static SvegliaMiniApp Panel()
	{
		StandIn.Tap("miniApp");
		StandIn.Wait(1);
		Assert.NotNull(StandIn.Find("PopUpSveglia(Clone)"));
		StandIn.Tap("Chiudi");
		return (SvegliaMiniApp)StandIn.Find("sveglia").GetComponent(typeof(SvegliaMiniApp));
	}

	static string Text(string name)
	{
		return ((TextMesh)StandIn.Find(name).GetComponent(typeof(TextMesh))).text;
	}

	// An alarm stored as the panel's confirm stores it.
	internal static void Store(DateTime when)
	{
		PlayerPrefs.SetString("oreSveglia", when.Hour.ToString("00"));
		PlayerPrefs.SetString("minutiSveglia", when.Minute.ToString("00"));
		PlayerPrefs.SetInt("suoneriaSveglia", 3);
		PlayerPrefs.SetInt("annoSvegliaInt", when.Year);
		PlayerPrefs.SetInt("meseSvegliaInt", when.Month);
		PlayerPrefs.SetInt("giornoSvegliaInt", when.Day);
		PlayerPrefs.SetInt("oreSvegliaInt", when.Hour);
		PlayerPrefs.SetInt("minutiSvegliaInt", when.Minute);
	}

	[Fact]
	public void AlarmSetWithTheArrowsIsConfirmedStoredAndHandedToThePlugin()
	{
		Base(false);
		SvegliaMiniApp s = Panel();
		// The first SxOre tap sets the unset hour to 00 and the second wraps it back to 23;
		// holding DxMinuti for 1.5 s keeps stepping the minutes until they reach 02, giving the
		// 23:02 the confirm text checks.
		StandIn.Tap("SxOre");
		StandIn.Tap("SxOre");
		StandIn.Hold("DxMinuti", 1.5f);
		StandIn.Tap("DxSuoneria");
		Assert.Equal("Alzati Subito!!!", Text("suoneriaText"));
		Assert.Equal("sveglia_1", s.source.clip.name);
		StandIn.Tap("Ok");
		Assert.EndsWith(" 23:02 ?", Text("TestoSveglia"));
		StandIn.Tap("ConfermaSi");
		StandIn.Wait(3);

		Assert.Equal("23", PlayerPrefs.GetString("oreSveglia"));
		Assert.Equal("02", PlayerPrefs.GetString("minutiSveglia"));
		Assert.Equal(1, PlayerPrefs.GetInt("suoneriaSveglia"));
		Assert.Contains(StandIn.Log, l => l.StartsWith("java: ") && l.Contains("AndroidAlarmPlugin.setAlarm(") && l.EndsWith(", 23, 02, sveglia_1)"));
		Assert.Contains(StandIn.Log, l => l.StartsWith("analytics: ") && l.Contains("sveglia_1"));
		Assert.True(StandIn.Find("svegliaON").renderer.enabled);
		Assert.Null(StandIn.Find("SvegliaAll(Clone)"));
		Assert.NotNull(StandIn.Find("PopUpSvegliaConfermata(Clone)"));
	}

	[Fact]
	public void FieldsStartAtZeroThenWrapAndOkWaitsForBoth()
	{
		Base(true);
		SvegliaMiniApp s = Panel();
		Vector3 scala = StandIn.Find("SxOre").transform.localScale;
		StandIn.Tap("SxOre");
		Assert.Equal("00", Text("oreText"));
		Assert.Equal(scala, StandIn.Find("SxOre").transform.localScale);
		// Only the hour is set, so Ok stays inactive, and calling its action directly opens no
		// confirm popup.
		Assert.False(s.ok.active);
		s.action(s.ok);
		Assert.Null(StandIn.Find("PopUpSvegliaConferma(Clone)"));
		s.OreAdd(-1);
		Assert.Equal("23", Text("oreText"));
		s.OreAdd(1);
		Assert.Equal("00", Text("oreText"));
		s.MinutiAdd(1);
		Assert.Equal("00", Text("minutiText"));
		Assert.True(s.ok.active);
		s.MinutiAdd(-1);
		Assert.Equal("59", Text("minutiText"));
		s.MinutiAdd(1);
		Assert.Equal("00", Text("minutiText"));

		// From the first tone, one step back wraps to the last, sveglia_6.
		s.SuoneriaAdd(-1);
		Assert.Equal("UUUUUUUUUUU", Text("suoneriaText"));
		Assert.Equal("sveglia_6", s.source.clip.name);
		StandIn.Tap("SuonoON");
		s.SuoneriaAdd(1);
		Assert.Equal("Baz THEME", Text("suoneriaText"));
		Assert.Equal("sveglia_6", s.source.clip.name);
		Assert.False(s.source.isPlaying);
	}

	[Fact]
	public void ATimeAlreadyPastTodayIsSetForTomorrow()
	{
		Base(true);
		SvegliaMiniApp s = Panel();
		// One step each from unset fields gives 00:00, which has already passed today unless the
		// clock reads exactly midnight.
		s.OreAdd(1);
		s.MinutiAdd(1);
		DateTime now = DateTime.Now;
		StandIn.Tap("Ok");
		StandIn.Tap("ConfermaSi");
		StandIn.Wait(3);
		DateTime day = now.Hour == 0 && now.Minute == 0 ? now : now.AddDays(1);
		Assert.Equal(day.Day, PlayerPrefs.GetInt("giornoSvegliaInt"));
		Assert.Equal(day.Month, PlayerPrefs.GetInt("meseSvegliaInt"));
		Assert.Contains(StandIn.Log, l => l.EndsWith(", 00, 00, sveglia_0)"));
	}

	[Fact]
	public void AnAlarmIsKeptUntilItsDateHasPassed()
	{
		Base(false);
		Store(DateTime.Now.AddDays(1));
		StandIn.LoadLevel("Base");
		StandIn.Frames(2);
		Assert.True(StandIn.Find("svegliaON").renderer.enabled);

		// A date in the past is cleared on the next load, the stored hour reset to "- -".
		Store(DateTime.Now.AddDays(-1));
		StandIn.LoadLevel("Base");
		StandIn.Frames(2);
		Assert.Equal("- -", PlayerPrefs.GetString("oreSveglia"));
		Assert.False(StandIn.Find("svegliaON").renderer.enabled);
	}

	[Fact]
	public void TheAlarmComingDueRingsUntilItsButtonStopsIt()
	{
		Base(true);
		Store(DateTime.Now);
		StandIn.Wait(1.5f);
		Assert.NotNull(StandIn.Find("PopUpSvegliaSuona(Clone)"));
		AudioSource baz = StandIn.Find("Baz").audio;
		Assert.True(baz.isPlaying && baz.loop);
		// Store saves tone 3, so the ringing clip is sveglia_3.
		Assert.Equal("sveglia_3", baz.clip.name);

		StandIn.Tap("spegni");
		StandIn.Frames(2);
		Assert.Null(StandIn.Find("PopUpSvegliaSuona(Clone)"));
		Assert.False(baz.isPlaying);
		// Stopping the ring also clears the stored alarm and unsets it in the plugin.
		Assert.Equal("- -", PlayerPrefs.GetString("oreSveglia"));
		Assert.Contains(StandIn.Log, l => l.Contains("AndroidAlarmPlugin.unSetAlarm("));
	}
}
