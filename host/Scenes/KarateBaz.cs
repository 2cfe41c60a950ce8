using UnityEngine;

// The karate level: the game's object with its sound pools (a blank clip each), and the objects Base
// keeps across levels, made here when the host starts on this level.
public static class KarateBazScene
{
	public static void Build()
	{
		KarateBaz karate = (KarateBaz)new GameObject("KarateBaz").AddComponent(typeof(KarateBaz));
		karate.audioFeedbackPositivi = Pool("feedbackPositivo");
		karate.audioFeedbackNegativi = Pool("feedbackNegativo");
		karate.audioFeedbackNegativi_short = Pool("feedbackNegativoCorto");
		karate.audioCombo = Pool("combo");
		karate.audioIntro = Pool("intro");
		karate.audioKaratekid = Pool("karatekid");
		karate.audioWin = Pool("win");
		karate.audioLose = Pool("lose");
		karate.audioStartGame = Pool("startGame");
		karate.audioEndGame = Pool("endGame");
		karate.audioFlyCatch = Pool("flyCatch");
		karate.audioLadybugCatch = Pool("ladybugCatch");
		karate.audioStickCatch = Pool("stickCatch");
		karate.audioBackground = Pool("background")[0];

		if (FlurryController.instance == null)
		{
			GameObject analytics = new GameObject("Analytics");
			analytics.AddComponent(typeof(FlurryInitializer));
			analytics.AddComponent(typeof(FlurryController));
		}
		// Base sets karateBazIsLoad on it just before it loads this level.
		if (GameObject.Find("Karate(Clone)") == null)
			((KarateBazLoad)((GameObject)Object.Instantiate(Resources.Load("scene/Karate"))).GetComponent(typeof(KarateBazLoad))).karateBazIsLoad = true;
	}

	static AudioClip[] Pool(string name)
	{
		return new AudioClip[] { (AudioClip)Resources.Load("audio/karate/" + name, typeof(AudioClip)) };
	}
}
