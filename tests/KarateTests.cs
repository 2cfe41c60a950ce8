using System;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class KarateTests
{
	// The karate level from the instructions' button to its first round, starting at the given level.
	static void Play(int level)
	{
		StandIn.Reset();
		Scenes.RegisterAll();
		HostData.Fresh();
		// Only karate's side of the way back: Base has tests of its own.
		StandIn.RegisterScene("Base", () => { });
		StandIn.LoadLevel("KarateBaz");
		KarateBaz karate = (KarateBaz)StandIn.Find("KarateBaz").GetComponent(typeof(KarateBaz));
		// The level is chosen before the frame below, while the instructions have not yet been
		// built.
		karate.debugInitialLevel = level;
		StandIn.Frame();
		Assert.NotNull(StandIn.Find("instructions(Clone)"));
		Assert.Equal(KarateBazState.InInstructionsScreen, KarateBaz.state);
		StandIn.Tap("btn_play");
		// 2.1 s after btn_play the first round is running, and the tests count their waits from
		// here.
		StandIn.Wait(2.1f);
	}

	static Fly[] Flies()
	{
		// FindObjectsOfType returns Object[], so each result is cast to Fly.
		return UnityEngine.Object.FindObjectsOfType(typeof(Fly)).Cast<Fly>().ToArray();
	}

	static string Text(string name)
	{
		return ((TextMesh)StandIn.Find(name).GetComponent(typeof(TextMesh))).text;
	}

	static float Timer()
	{
		// The invariant culture makes the decimal point in the timer text parse the same on any
		// machine.
		return float.Parse(Text("timerText(Clone)"), System.Globalization.CultureInfo.InvariantCulture);
	}

	[Fact]
	public void CatchingEveryFlyStartsTheNextRoundWithOneFlyMoreAndTheTimeLeft()
	{
		Play(1);
		Assert.Equal("1", Text("levelText(Clone)"));
		// At level 1 the timer starts at 5 s, a little of which has already run.
		Assert.InRange(Timer(), 4.8f, 5f);
		Assert.Single(Flies());
		Vector3 branch = StandIn.Find("branch_0").transform.position;

		StandIn.Tap(Flies()[0].gameObject);
		float left = Timer();
		StandIn.Wait(1.5f);

		Assert.Equal(KarateBazState.InRound, KarateBaz.state);
		Assert.Equal("2", Text("levelText(Clone)"));
		Assert.Equal("1", Text("catchText(Clone)"));
		Assert.Equal(2, Flies().Length);
		// The new round adds 5 s to what was left, and the 1.7 s slack covers the 1.5 s wait: with
		// 3.0 s left the timer must read between 6.3 and 8.0.
		Assert.InRange(Timer(), 5 + left - 1.7f, 5 + left);
		// branch_0 must move between rounds, so an unchanged position means the layout was not
		// redone.
		Assert.NotEqual(branch, StandIn.Find("branch_0").transform.position);
		Assert.Contains(StandIn.Log, l => l.Contains("Partita Karate Baz"));
	}

	[Fact]
	public void AnUntouchedFlyIsHighlightedLateInTheRoundAndATouchedOneMarked()
	{
		Play(1);
		StandIn.Wait(2.2f);
		// Two (Clone) suffixes mean a copy instantiated from an already-cloned object.
		Assert.NotNull(StandIn.Find("flyHighlight(Clone)(Clone)"));

		StandIn.Tap(Flies()[0].gameObject);
		Assert.NotNull(StandIn.Find("flyTouchedBg(Clone)(Clone)"));
		Assert.Null(StandIn.Find("flyHighlight(Clone)(Clone)"));
	}

	[Fact]
	public void TimeoutShowsTheResultsWhoseButtonsReplayOrLeave()
	{
		Play(1);
		// 5 s of round plus 2.5 s lets the timeout and the move to the results screen both happen.
		StandIn.Wait(5 + 2.5f);
		Assert.Equal(KarateBazState.InResultsScreen, KarateBaz.state);
		Assert.NotNull(StandIn.Find("result0(Clone)"));
		Assert.Contains(StandIn.Log, l => l.Contains("Livello Karate"));

		// btn_redo restarts at the same level with zero catches and one fly, and btn_exit loads
		// Base, whose stub leaves the loading screen up.
		StandIn.Tap("btn_redo");
		StandIn.Wait(1.2f);
		Assert.Equal(KarateBazState.InRound, KarateBaz.state);
		Assert.Equal("1", Text("levelText(Clone)"));
		Assert.Equal("0", Text("catchText(Clone)"));
		Assert.Single(Flies());

		StandIn.Wait(5 + 2.5f);
		StandIn.Tap("btn_exit");
		StandIn.Wait(1.2f);
		Assert.Contains("level: Base", StandIn.Log);
		Assert.Null(StandIn.Find("KarateBaz"));
		Assert.NotNull(StandIn.Find("loadingScreen"));
	}

	[Fact]
	public void LadybugBreaksTheStickAndEndsTheMatchAtTheLowestResult()
	{
		Play(5);
		// At level 5 there are six flies, and Single requires exactly one ladybug among them.
		Fly ladybug = Flies().Single(f => f.type == FlyType.ladybug);
		Assert.Equal(6, Flies().Length);

		StandIn.Tap(ladybug.gameObject);
		Assert.Equal(KarateBazState.InStickAnimation, KarateBaz.state);
		StandIn.Wait(1.1f);
		// By 1.1 s after the ladybug tap, the stick's break clip runs at normal speed.
		Assert.Equal(1f, StandIn.Find("stick(Clone)").animation["break"].speed);
		StandIn.Wait(4);
		Assert.Equal(KarateBazState.InResultsScreen, KarateBaz.state);
		Assert.NotNull(StandIn.Find("result0(Clone)"));
	}

	[Fact]
	public void ExitButtonAsksAndNoResumesYesLeaves()
	{
		Play(1);
		StandIn.Tap("btn_quit");
		StandIn.Wait(1);
		Assert.Equal(KarateBazState.InExitConfirmation, KarateBaz.state);
		float paused = Timer();
		// While the exit question is up, the flies are scaled to zero; paused keeps the timer
		// reading so the test can see it run again after btn_no.
		Assert.Equal(Vector3.zero, Flies()[0].transform.localScale);

		StandIn.Tap("btn_no");
		StandIn.Wait(1.5f);
		Assert.Null(StandIn.Find("exitConfirmation(Clone)"));
		Assert.Equal(KarateBazState.InRound, KarateBaz.state);
		Assert.True(Timer() < paused);

		StandIn.Tap("btn_quit");
		StandIn.Wait(1);
		StandIn.Tap("btn_yes");
		StandIn.Wait(1.5f);
		Assert.Contains("level: Base", StandIn.Log);
		Assert.NotNull(StandIn.Find("loadingScreen"));

		// The way in from Base: the loading screen stays until the karate level is ready.
		LevelLoader.LoadLevelAsyncWithLoadingScreen("KarateBaz");
		// Three frames are enough for the async load to finish and drop the loading screen.
		StandIn.Frames(3);
		Assert.NotNull(StandIn.Find("btn_play"));
		Assert.Null(StandIn.Find("loadingScreen"));
	}

	[Fact]
	public void AlarmComingDuePausesTheRoundUntilItsButton()
	{
		Play(1);
		// An alarm stored a minute in the past is already due, so within a second the round turns
		// to InSveglia.
		AlarmTests.Store(DateTime.Now.AddMinutes(-1));
		StandIn.Wait(1);

		Assert.Equal(KarateBazState.InSveglia, KarateBaz.state);
		Assert.Equal("sveglia_3", StandIn.Find("mainCamera").audio.clip.name);
		// Coming due clears oreSveglia to "- -" and logs the unSetAlarm call; btn_ok resumes the
		// round with the timer running.
		Assert.Equal("- -", PlayerPrefs.GetString("oreSveglia"));
		Assert.Contains(StandIn.Log, l => l.Contains("AndroidAlarmPlugin.unSetAlarm("));
		float paused = Timer();

		StandIn.Tap("btn_ok");
		StandIn.Wait(1.5f);
		Assert.Equal(KarateBazState.InRound, KarateBaz.state);
		Assert.True(StandIn.Find("mainCamera").audio.loop);
		Assert.True(Timer() < paused);
	}

	[Fact]
	public void CameraHeightIsTheAndroidOne()
	{
		StandIn.Reset();
		Scenes.RegisterAll();
		HostData.Fresh();
		StandIn.LoadLevel("KarateBaz");
		StandIn.Frame();
		// The camera's y is compared to 3 decimal places.
		Assert.Equal(1.15f, StandIn.Find("mainCamera").transform.position.y, 3);
	}

	[Fact]
	public void ADeviceOverrideLeftBlankLeavesTheDetectedDevice()
	{
		StandIn.Reset();
		((MobileUtils)new GameObject("utils").AddComponent(typeof(MobileUtils))).overrideDeviceName = "";
		// An empty overrideDeviceName must leave the detected device, which is Android here.
		Assert.Equal("Android", MobileUtils.DeviceName());
	}

	/// <summary>
	/// Levels 3, 4, 7 and 8 pin the tier edges: up to 3 gives result0, 4 to 7 result1, and 8
	/// result2.
	/// </summary>
	[Theory]
	[InlineData(3, "result0")]
	[InlineData(4, "result1")]
	[InlineData(7, "result1")]
	[InlineData(8, "result2")]
	public void ResultTierFollowsTheLevelReached(int level, string result)
	{
		Play(level);
		StandIn.Wait(5 + 2.5f);
		Assert.NotNull(StandIn.Find(result + "(Clone)"));
	}

	[Fact]
	public void FlyPositionsFollowTheLevelsLayoutElseRandomInTheField()
	{
		StandIn.Reset();
		FlyPositionManager positions = new FlyPositionManager();
		// Levels with a layout give one fixed position per fly index; (5, 0) has none, so fifty
		// calls must all stay within 0.4 of the centre on x and z at y 0, and must not all be
		// equal.
		Assert.Equal(new Vector3(-0.2f, 0, -0.2f), positions.getPosition(4, 3));
		Assert.Equal(new Vector3(0, 0, -0.4f), positions.getPosition(9, 8));
		Assert.Equal(new Vector3(0, 0, -0.3f), positions.getPosition(20, 19));
		Vector3[] random = Enumerable.Range(0, 50).Select(i => positions.getPosition(5, 0)).ToArray();
		Assert.All(random, p => Assert.True(Mathf.Abs(p.x) <= 0.4f && p.y == 0 && Mathf.Abs(p.z) <= 0.4f));
		Assert.True(random.Distinct().Count() > 1);
	}
}
