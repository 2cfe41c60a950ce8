/*
 * Builds the Base level in code: a camera at z -10 carrying the touch delegate and finger
 * particles, a controller that also hosts the news object, Baz with his touchable parts, his mouth
 * morph and his habitats, and the large PianoTouch plane that passes gestures on to Baz's
 * GestoreAnimazioniBaz. The corner buttons, the screen-layout switcher, the analytics object and
 * the banner come after. Baz is built before the plane because the plane's touch components need
 * his GestoreAnimazioniBaz.
 */
using UnityEngine;
using Make = Build;

// The main level: the camera and touch controller, Baz with his parts, the plane behind everything
// that takes the gestures, the buttons, the analytics and banner objects. The camera looks along +z
// at Baz (origin); the buttons sit 1 unit in front of it, PianoTouch 20 units away.
public static class BaseScene
{
	public static void Build()
	{
		GameObject camera = new GameObject("MainCameraController");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		Make.Add<Camera>(camera);
		Make.Add<TouchDelegateEredita>(camera);
		TouchParticle(camera);

		GameObject controller = new GameObject("Controller");
		controller.tag = "ControllerUpdateTag";
		Make.Add<TouchController>(controller);
		NewsPrefabs.AddNews(controller, Scenes.NewsUrl);

		GestoreAnimazioniBaz gestore = Baz();

		// At z 10 the plane, 100 by 100, lies behind Baz and every button, so everything else is
		// nearer to the camera than it is.
		GameObject piano = Make.Box(null, "PianoTouch", new Vector3(0, 0, 10), new Vector3(100, 100, 0.1f), "PianoTouch", 0);
		ButtonClickedEreditaTouchEvent touch = Make.Add<ButtonClickedEreditaTouchEvent>(piano);
		touch.gestoreAnimazioniBaz = gestore;
		// These are loaded prefabs, not objects placed in the scene.
		touch.menuObject = (GameObject)Resources.Load("scene/Menu");
		touch.tastieraPrefab = (GameObject)Resources.Load("scene/Tastiera");
		touch.pannelloSvegliaPrefab = (GameObject)Resources.Load("scene/SvegliaAll");
		Make.Add<SwipeControllerEreditaTouchEvent>(piano).gestoreAnimazioniBaz = gestore;

		VideoPrefabs.AddVideoSwipe();
		// menu is a plain box on layer 8 with no click component, unlike the three Bottone boxes
		// on layer 0 that follow.
		Make.Box(null, "menu", new Vector3(-0.245f, -0.45f, -9), new Vector3(0.08f, 0.08f, 0.01f), "Untagged", 8);
		// The four small boxes sit at x ±0.245 and y ±0.45, one in each quadrant around the view's
		// centre.
		Make.Add<ButtonClickedEreditaDomandaGenerale>(Bottone("?", new Vector3(-0.245f, 0.45f, -9)));
		Make.Add<ButtonClickedEreditaOpenMenuSkin>(Bottone("abiti", new Vector3(0.245f, 0.45f, -9))).menuObject = (GameObject)Resources.Load("scene/MenuSkin");
		Make.Add<ButtonClicked>(Bottone("info", new Vector3(0.245f, -0.45f, -9)));

		// The layout for tall screens (iPhone) or for the others (iPad): the one the screen has stays.
		ControlleriPhoneiPad schermi = Make.Add<ControlleriPhoneiPad>(new GameObject("ControlleriPhoneiPad"));
		schermi.iPhone = new GameObject[] { Make.Child(schermi.gameObject, "iPhone", Vector3.zero) };
		schermi.iPad = new GameObject[] { Make.Child(schermi.gameObject, "iPad", Vector3.zero) };
		schermi.iPhone[0].active = false;
		schermi.iPad[0].active = false;

		// The object is created only when no instance exists yet, so building the level again does
		// not add a second one.
		if (FlurryController.instance == null)
		{
			GameObject analytics = new GameObject("Analytics");
			Make.Add<FlurryInitializer>(analytics);
			Make.Add<FlurryController>(analytics);
		}
		Make.Add<BazBanner_android>(new GameObject("Banner"));
	}

	static GestoreAnimazioniBaz Baz()
	{
		// GestoreAnimazioniBaz calls animation, audio and renderer on this object directly, so
		// these three components must be on Baz himself.
		GameObject baz = new GameObject("Baz");
		Make.Add<Animation>(baz);
		Make.Add<AudioSource>(baz);
		Make.Add<MeshRenderer>(baz);
		Make.Add<DbAccess>(baz);
		// The parts are Baz's children; GestoreAnimazioniBaz finds them with transform.Find and
		// appends their names to gesture prefixes, so tocco_testa must exist both as an animation
		// and as a sound.
		Parte(baz, "testa", new Vector3(0, 1.3f, 0), new Vector3(1.2f, 0.6f, 0.6f));
		Parte(baz, "bocca", new Vector3(0, 0.75f, -0.3f), new Vector3(0.5f, 0.3f, 0.1f));
		Parte(baz, "pancia", new Vector3(0, 0, 0), new Vector3(1, 1, 0.6f));
		Parte(baz, "manoDx", new Vector3(-0.9f, 0, 0), new Vector3(0.4f, 0.4f, 0.4f));
		Parte(baz, "manoSx", new Vector3(0.9f, 0, 0), new Vector3(0.4f, 0.4f, 0.4f));
		Parte(baz, "piedi", new Vector3(0, -1, 0), new Vector3(1, 0.4f, 0.6f));
		Make.Child(baz, "baz_B_1861_2989:godzilla_low:G_godzilla", Vector3.zero);
		// The mouth's morph weight follows its helper's height.
		Make.Add<MeshFilter>(baz).mesh = new Mesh { vertices = new Vector3[] { new Vector3(0, 0.75f, -0.3f) } };
		// The morph target's single vertex lies 0.15 below the base mesh's, at y 0.6 against 0.75.
		Make.Add<SkinnedMorphTargets>(baz).morphTargets = new Mesh[] { new Mesh { name = "bocca", vertices = new Vector3[] { new Vector3(0, 0.6f, -0.3f) } } };
		Make.Add<BlendWeightAnimationConnector>(baz);
		Make.Child(baz, "BlendWeight_bocca", Vector3.zero);

		GestoreAnimazioniBaz gestore = Make.Add<GestoreAnimazioniBaz>(baz);
		// Sounds are loaded from this bundle by name, such as sveglia_0 or swipeSu_pancia.
		gestore.assetBundle = AssetBundle.CreateFromFile("suoniBaz");
		gestore.habitat = new GameObject[] {
			(GameObject)Resources.Load("scene/HabitatNormale"),
			(GameObject)Resources.Load("scene/HabitatMeteo"),
			(GameObject)Resources.Load("scene/HabitatDj"),
			(GameObject)Resources.Load("scene/HabitatKarate") };
		((MeteoMiniApp)gestore.habitat[1].GetComponent("MeteoMiniApp")).url = Scenes.WeatherUrl;
		gestore.sezioneVideo = (GameObject)Resources.Load("scene/SezioneVideo");
		gestore.telefono = (GameObject)Resources.Load("scene/Telefono");
		return gestore;
	}

	static void Parte(GameObject baz, string name, Vector3 position, Vector3 size)
	{
		Make.Box(baz, name, position, size, "Baz", 8);
	}

	static GameObject Bottone(string name, Vector3 position)
	{
		// Unlike Baz's parts, these boxes have no parent and use the Bottone tag on layer 0.
		return Make.Box(null, name, position, new Vector3(0.08f, 0.08f, 0.01f), "Bottone", 0);
	}

	// The particles that follow the finger.
	static void TouchParticle(GameObject camera)
	{
		GameObject particle = Make.Child(camera, "TouchParticle", Vector3.zero);
		// The emitter is created on the same child and handed to SeguiDitoXY.
		Make.Add<SeguiDitoXY>(particle).emitter = Make.Add<ParticleEmitter>(particle);
	}
}
