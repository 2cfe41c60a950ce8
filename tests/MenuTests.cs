/*
 * Covers Base's outfit menu, main menu and help popups, and the touch helpers behind them. Launch
 * loads Base with the first launch already recorded and returns Baz's GestoreAnimazioniBaz. The
 * tests read its CanIOpenMenu to see whether a popup still holds Baz. Touch holds one finger for a
 * single frame. Scena builds a bare scene instead of Base: a tagged Controller, a camera with
 * TouchDelegateEredita and a Pannello box limited to -1..1 on x and z. CloseHelp steps through the
 * two tutorial pages and closes.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class MenuTests
{
	// A panel that follows the finger on x and z, as the scenes' swipe panels do.
	public class Pannello : SwipeController
	{
		public override void localSwipe(float diffX, float diffY, float diffTime)
		{
			// The finger's x and y differences move the panel on x and z at 0.01 units a pixel,
			// passed through isOut; a 300 px drag asks for 3 units.
			transform.localPosition = isOut(transform.localPosition + new Vector3(diffX, 0, diffY) * 0.01f);
		}
	}

	// Base on a fresh data folder, the first launch already behind.
	static GestoreAnimazioniBaz Launch()
	{
		StandIn.Reset();
		Scenes.RegisterAll();
		HostData.Fresh();
		((DbAccess)new GameObject().AddComponent(typeof(DbAccess))).SetEntrataShow();
		// SetEntrataShow before the load keeps the first-launch popup away.
		StandIn.LoadLevel("Base");
		StandIn.Frames(2);
		return StandIn.Find("Baz").GetComponent<GestoreAnimazioniBaz>();
	}

	static void Touch(Vector2 position, TouchPhase phase)
	{
		// One touch for finger 0 with no delta, then one frame so the controllers see it.
		StandIn.SetTouches(StandIn.MakeTouch(0, position, phase, Vector2.zero));
		StandIn.Frame();
	}

	// The panel alone under a camera and the touch controller, free to move from -1 to 1 on x and z.
	static Pannello Scena(Vector3 position, Vector3 size)
	{
		StandIn.Reset();
		GameObject controller = new GameObject("Controller");
		controller.tag = "ControllerUpdateTag";
		controller.AddComponent<TouchController>();
		GameObject camera = new GameObject("camera");
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		// A swipe reaction of 10 lets short drags on the panel count as swipes.
		camera.AddComponent<TouchDelegateEredita>().REACTION_SWIPE = 10;
		Pannello pannello = Build.Box(null, "pannello", position, size, "PopUp", 0).AddComponent<Pannello>();
		pannello.LimitedPositionMin = new Vector3(-1, 0, -1);
		pannello.LimitedPositionMax = new Vector3(1, 0, 1);
		// With no spare space the range is just the limits, so a long drag ends back at x 1.
		pannello.SpazioDisponibile = Vector2.zero;
		// One frame lets the new components start before any touch.
		StandIn.Frame();
		return pannello;
	}

	static void CloseHelp()
	{
		// Two taps on tutorial reach the last page, where close appears.
		StandIn.Tap("tutorial");
		StandIn.Tap("tutorial");
		StandIn.Tap("close");
	}

	[Fact]
	public void HoldingTheOutfitButtonOpensTheMenuAndReleasingOnAnIconDressesBaz()
	{
		Launch();
		// The finger presses abiti and stays still for 3 s, long enough to open MenuSkin, then
		// slides to the icon in five steps.
		Vector2 p = StandIn.ScreenPointOf(StandIn.Find("abiti"));
		Touch(p, TouchPhase.Began);
		Touch(p, TouchPhase.Stationary);
		StandIn.Wait(3);
		Assert.NotNull(StandIn.Find("MenuSkin(Clone)"));
		GameObject icona = StandIn.Find("Baz_Karate_1");
		Vector2 q = StandIn.ScreenPointOf(icona);
		for (int i = 1; i <= 5; i++)
			Touch(Vector2.Lerp(p, q, i / 5f), TouchPhase.Moved);
		// Sliding onto the icon plays its selection clip before release; releasing there dresses
		// Baz, stores abito and logs the outfit.
		Assert.True(icona.animation.IsPlaying("Selezione_Baz_Karate_1"));
		Touch(q, TouchPhase.Ended);
		// Touches are cleared after Ended so no finger lingers in later frames.
		StandIn.SetTouches();
		StandIn.Wait(1.5f);
		Assert.Null(StandIn.Find("MenuSkin(Clone)"));
		Assert.Equal("Baz_Karate_1", PlayerPrefs.GetString("abito"));
		Assert.Contains(StandIn.Log, l => l.StartsWith("analytics: ") && l.Contains("Baz_Karate_1"));
	}

	[Fact]
	public void OutfitMenuOpensOnlyAfterTwoSecondsAndAnEarlyReleaseClosesItUndressed()
	{
		GestoreAnimazioniBaz baz = Launch();
		// A 1.8 s hold is too short to log Menu Skin; a 2.4 s hold opens it, and lifting off every
		// icon closes it within a second, with TouchParticle back and abito left empty.
		StandIn.Hold("abiti", 1.8f);
		Assert.DoesNotContain(StandIn.Log, l => l.Contains("Menu Skin"));
		StandIn.Hold("abiti", 2.4f);
		Assert.NotNull(StandIn.Find("MenuSkin(Clone)"));
		Assert.Null(StandIn.Find("TouchParticle"));
		StandIn.Wait(1);
		Assert.Null(StandIn.Find("MenuSkin(Clone)"));
		Assert.NotNull(StandIn.Find("TouchParticle"));
		Assert.Equal("", PlayerPrefs.GetString("abito"));
		Assert.True(baz.CanIOpenMenu());
	}

	[Fact]
	public void MenuPagesLinksCreditsThenTheHabitatsHelpToItsClose()
	{
		GestoreAnimazioniBaz baz = Launch();
		StandIn.Tap("menu");
		Assert.NotNull(StandIn.Find("Menu(Clone)"));
		// Menu blocks Baz: CanIOpenMenu stays false until credits closes it.
		Assert.False(baz.CanIOpenMenu());
		// Two avanti taps reach pagina_2, which has no avanti; indietro goes back one page.
		StandIn.Tap("avanti");
		StandIn.Tap("avanti");
		Assert.NotNull(StandIn.Find("pagina_2"));
		Assert.Null(StandIn.Find("pagina_0"));
		Assert.Null(StandIn.Find("avanti"));
		StandIn.Tap("indietro");
		Assert.NotNull(StandIn.Find("pagina_1"));
		// facebook and vota each log a url line, and vota sets VotazioneIsValid to 1.
		StandIn.Tap("facebook");
		StandIn.Tap("vota");
		Assert.Contains(StandIn.Log, l => l.StartsWith("url: https://social.example/"));
		Assert.Contains(StandIn.Log, l => l.StartsWith("url: https://play.google.com/"));
		Assert.Equal(1, PlayerPrefs.GetInt("VotazioneIsValid"));
		StandIn.Tap("credits");
		Assert.Null(StandIn.Find("Menu(Clone)"));
		Assert.True(baz.CanIOpenMenu());

		// In HabitatNormale the help is the _normale popup, and close shows only on its last page.
		StandIn.Tap("?");
		GameObject help = StandIn.Find("PopUpTutorialCredits_normale(Clone)");
		Assert.NotNull(help);
		Assert.Null(StandIn.Find("close"));
		StandIn.Tap("tutorial");
		StandIn.Tap("tutorial");
		Assert.NotNull(StandIn.Find("pagina_2"));
		Assert.Null(StandIn.Find("tutorial"));
		StandIn.Tap("close");
		Assert.Null(StandIn.Find("PopUpTutorialCredits_normale(Clone)"));
		Assert.True(baz.CanIOpenMenu());
		Assert.Contains(StandIn.Log, l => l.StartsWith("analytics: ") && l.Contains("Tutorial") && l.Contains("normale"));
	}

	[Fact]
	public void HelpFollowsTheHabitatCloseFlagKeepsBazBlockedCreditsEndByThemselvesDownloadErrorQuits()
	{
		GestoreAnimazioniBaz baz = Launch();
		// One right swipe leads to HabitatMeteo, so help opens as the _meteo popup.
		StandIn.Drag("PianoTouch", 300, 0);
		StandIn.Tap("?");
		Assert.NotNull(StandIn.Find("PopUpTutorialCredits_meteo(Clone)"));
		CloseHelp();
		Assert.True(baz.CanIOpenMenu());

		StandIn.Tap("?");
		StandIn.Find("PopUpTutorialCredits_meteo(Clone)").GetComponentsInChildren<ButtonClickedEreditaClosePopUp>(true)[0].unloackAnimazioni = false;
		// With the first close button's unloackAnimazioni cleared, closing leaves Baz blocked and
		// menu opens nothing until AbilitaAnimazioni.
		CloseHelp();
		Assert.Null(StandIn.Find("PopUpTutorialCredits_meteo(Clone)"));
		StandIn.Tap("menu");
		Assert.Null(StandIn.Find("Menu(Clone)"));

		baz.AbilitaAnimazioni();
		StandIn.Tap("menu");
		// Menu is still up after 70 s and gone 10 s later, with Baz free again.
		StandIn.Wait(70);
		Assert.NotNull(StandIn.Find("Menu(Clone)"));
		StandIn.Wait(10);
		Assert.Null(StandIn.Find("Menu(Clone)"));
		Assert.True(baz.CanIOpenMenu());

		// The esci button of PopUpErroreDownload quits, which shows as a quit line in the log.
		Object.Instantiate(Resources.Load("popUp/PopUpErroreDownload"));
		StandIn.Tap("esci");
		Assert.Contains("quit", StandIn.Log);
	}

	[Fact]
	public void FingerFollowersMorphWeightsAndPinchScaling()
	{
		GestoreAnimazioniBaz baz = Launch();
		GameObject linea = new GameObject("linea");
		SeguiDitoXZ xz = linea.AddComponent<SeguiDitoXZ>();
		xz.line = linea.AddComponent<LineRenderer>();
		ParticleEmitter particelle = StandIn.Find("TouchParticle").particleEmitter;
		// A touch at (720, 480) emits TouchParticle at local (-0.185, 0.25, 0), and the emitter
		// stops after release.
		Touch(new Vector2(720, 480), TouchPhase.Began);
		Assert.True(particelle.emit);
		Assert.True(Vector3.Distance(new Vector3(-0.185f, 0.25f, 0), particelle.transform.localPosition) < 1e-4f);
		StandIn.SetTouches();
		StandIn.Wait(0.5f);
		Assert.False(particelle.emit);
		// After release the SeguiDitoXZ line sits away from the finger; a new touch brings it back
		// to (-0.185, 0, 0.25), the same point with y and z swapped.
		Assert.True(Vector3.Distance(new Vector3(-0.5099295f, 0, 2.987621f), linea.transform.localPosition) < 1e-4f);
		// Touched again, the line follows the finger once more.
		Touch(new Vector2(720, 480), TouchPhase.Began);
		Assert.True(Vector3.Distance(new Vector3(-0.185f, 0, 0.25f), linea.transform.localPosition) < 1e-4f);
		StandIn.SetTouches();

		// BlendWeight_bocca's local y becomes the first blend weight: 0.5 up gives 0.5.
		StandIn.Find("BlendWeight_bocca").transform.localPosition = new Vector3(0, 0.5f, 0);
		StandIn.Frame();
		Assert.Equal(0.5f, baz.GetComponent<SkinnedMorphTargets>().blendWeights[0]);

		// A 4-unit box at z -5 with PinchController takes the pinch factor, 1.5, as its scale.
		GameObject oggetto = Build.Box(null, "pinchabile", new Vector3(0, 0, -5), new Vector3(4, 4, 0.1f), "PopUp", 0);
		oggetto.AddComponent<PinchController>();
		StandIn.Pinch("pinchabile", 1.5f);
		Assert.Equal(1.5f, oggetto.transform.localScale.x, 3);
	}

	[Fact]
	public void SwipeControllerCarriesOnAfterReleaseThenBouncesBackToItsLimit()
	{
		Pannello pannello = Scena(Vector3.zero, new Vector3(100, 100, 0.1f));
		// The 300 px drag asks for 3 units against a limit of 1: the panel is past 2 at release,
		// goes further for two frames, then settles at 1 within a second.
		StandIn.Drag("pannello", 300, 0);
		float rilascio = pannello.transform.localPosition.x;
		Assert.True(rilascio > 2);
		StandIn.Frames(2);
		Assert.True(pannello.transform.localPosition.x > rilascio);
		StandIn.Wait(1);
		Assert.Equal(1, pannello.transform.localPosition.x, 4);
	}

	// Zoomed in twice with 3 of spare space, the panel starting at x 5 may move on x from 4 to 6.
	[Fact]
	public void AZoomedPanelAwayFromTheOriginBouncesBackInsideItsOwnRange()
	{
		Pannello pannello = Scena(new Vector3(5, 0, 0), new Vector3(2, 2, 0.1f));
		pannello.transform.localScale = new Vector3(2, 2, 2);
		pannello.SpazioDisponibile = new Vector2(3, 0);
		StandIn.Drag("pannello", 300, 0);
		StandIn.Wait(1);
		// The drag pushes right, so the panel settles at the top of its range.
		Assert.Equal(6, pannello.transform.localPosition.x, 4);
	}

	// A drag that starts where no tagged collider is moves nothing, even after a tap on the panel.
	[Fact]
	public void ADragFromAnEmptyAreaMovesNoPanel()
	{
		Pannello pannello = Scena(Vector3.zero, new Vector3(1, 1, 0.1f));
		StandIn.Tap("pannello");
		// Eleven frames from x 100 to 400 in 30 px steps, then Ended at 400.
		for (int i = 0; i <= 10; i++)
			Touch(new Vector2(100 + 30 * i, 100), i == 0 ? TouchPhase.Began : TouchPhase.Moved);
		Touch(new Vector2(400, 100), TouchPhase.Ended);
		StandIn.SetTouches();
		StandIn.Wait(1);
		Assert.Equal(0, pannello.transform.localPosition.x);
	}

	// The outfit icon's action plays its clips backwards; a new press plays its selection loop forward.
	[Fact]
	public void AnIconPressedAgainAfterItsActionPlaysItsSelectionForward()
	{
		StandIn.Reset();
		GameObject icona = new GameObject("icona");
		icona.AddComponent<Animation>();
		ButtonClicked bottone = icona.AddComponent<ButtonClickedEreditaStartAnimationSelection>();
		// pressIn, action, pressIn in this order: after one frame the Selezione_ clip named after
		// the object must play forward, with its time above 0.
		bottone.pressIn();
		bottone.action();
		bottone.pressIn();
		StandIn.Frame();
		Assert.True(icona.animation.IsPlaying("Selezione_icona"));
		Assert.True(icona.animation["Selezione_icona"].time > 0);
	}
}
