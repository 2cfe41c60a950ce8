using UnityEngine;

// The menu ("menu" opens it at x -100), the outfit menu (the outfit button opens it at x 100), each with
// its own camera that takes the touches while it is open, the help popups of the habitats and the
// download-error popup. The popups are made at the origin, their buttons in front of Baz toward the
// main camera.
public static class MenuPrefabs
{
	// Info pages turned by avanti/indietro, Facebook, Vota, and the credits behind them: they scroll,
	// and at their end or on a tap they close the menu and give the touches back to the main camera.
	[Prefab("scene/Menu")]
	public static GameObject Menu()
	{
		GameObject root = new GameObject("Menu");
		Build.Add<FlurryTimedEventTracker>(root).eventName = "Menu";
		Telecamera(root, "CameraMenu", new Vector3(0, 0, -10), Quaternion.identity);
		GameObject pannello = Build.Child(root, "pannelloMenu", Vector3.zero);
		GestoreTestoPopUp gestore = Build.Add<GestoreTestoPopUp>(pannello);
		gestore.pagine = Pagine(pannello, 3);
		gestore.avanti = Bottone(pannello, "avanti", new Vector3(2, -3, -1));
		gestore.indietro = Bottone(pannello, "indietro", new Vector3(-2, -3, -1));
		Build.Add<ButtonClickedEreditaEventGestorePopUp>(gestore.avanti).gestore = gestore;
		Build.Add<ButtonClickedEreditaEventGestorePopUp>(gestore.indietro).gestore = gestore;
		Build.Add<ButtonClickedEreditaFacebook>(Bottone(pannello, "facebook", new Vector3(-2, 3, -1)));
		Build.Add<ButtonClickedEreditaVota>(Bottone(pannello, "vota", new Vector3(2, 3, -1)));
		GameObject credits = Build.Box(pannello, "credits", new Vector3(0, 0, -0.5f), new Vector3(14, 10, 0.1f), "PopUp", 0);
		ButtonClickedEreditaMoveTesto testo = Build.Add<ButtonClickedEreditaMoveTesto>(credits);
		testo.testo = Build.Child(pannello, "testoCredits", new Vector3(0, -2, 0));
		Build.Add<TextMesh>(testo.testo).text = "Credits";
		return root;
	}

	// Held open by the finger: sliding over the icons highlights them, releasing on one dresses Baz in
	// it. Its camera looks down on the icons, screen right toward -x and up toward -z, as the cursor
	// moves.
	[Prefab("scene/MenuSkin")]
	public static GameObject MenuSkin()
	{
		GameObject root = new GameObject("MenuSkin");
		Build.Add<FlurryTimedEventTracker>(root).eventName = "Menu Skin";
		GameObject camera = Telecamera(root, "CameraMenuSkin", new Vector3(0, 2, 0), Quaternion.Euler(90, 180, 0));
		// A slide of 20 pixels is enough to move the cursor from the outfit button on.
		camera.GetComponent<TouchDelegateEredita>().REACTION_SWIPE = 20;
		Build.Child(root, "fisso", Vector3.zero);
		GameObject area = Build.Box(root, "cursoreArea", Vector3.zero, new Vector3(10, 0.01f, 10), "PopUp", 0);
		SwipeControllerEreditaMoveCursoreMenuSkin menu = Build.Add<SwipeControllerEreditaMoveCursoreMenuSkin>(area);
		menu.cursore = Build.Child(area, "cursore", new Vector3(0, 0.2f, 0));
		menu.cameraTemp = camera;
		menu.icone = Build.Child(root, "icone", Vector3.zero);
		// Its opening zoom plays when the menu comes; the icons' own animations after it.
		Build.Add<Animation>(menu.icone).clip = new AnimationClip { name = "ZoomIcona" };
		string[] abiti = { "Baz_Normale_1", "Baz_Karate_1", "Baz_Estate_1", "Baz_Inverno_1" };
		menu.allIcon = new GameObject[abiti.Length];
		for (int i = 0; i < abiti.Length; i++)
		{
			GameObject icona = Build.Box(menu.icone, abiti[i], new Vector3(i % 2 == 0 ? 0.5f : -0.5f, 0.1f, i < 2 ? -0.4f : 0.4f), new Vector3(0.4f, 0.1f, 0.4f), "Untagged", 8);
			Build.Add<Animation>(icona);
			Build.Add<ButtonClickedEreditaStartAnimationSelection>(icona);
			Build.Add<ButtonClickedEreditaChangeSkin>(icona).skinType = i;
			menu.allIcon[i] = icona;
		}
		return root;
	}

	[Prefab("popUp/PopUpTutorialCredits_normale")]
	public static GameObject HelpNormale()
	{
		return Help("normale");
	}

	[Prefab("popUp/PopUpTutorialCredits_meteo")]
	public static GameObject HelpMeteo()
	{
		return Help("meteo");
	}

	[Prefab("popUp/PopUpTutorialCredits_disco")]
	public static GameObject HelpDisco()
	{
		return Help("disco");
	}

	[Prefab("popUp/PopUpTutorialCredits_karate")]
	public static GameObject HelpKarate()
	{
		return Help("karate");
	}

	// A tap anywhere turns the tutorial's page; the close button (three levels under the root, as it
	// destroys transform.parent.parent.parent) shows on the last page and gives Baz back his animations.
	static GameObject Help(string habitat)
	{
		GameObject root = new GameObject("PopUpTutorialCredits_" + habitat);
		FlurryTimedEventTrackerWithParams tracker = Build.Add<FlurryTimedEventTrackerWithParams>(root);
		tracker.eventName = "Tutorial";
		tracker.param = habitat;
		GameObject pannello = Build.Child(root, "pannelloAiuto", Vector3.zero);
		GameObject bottoni = Build.Child(pannello, "bottoni", Vector3.zero);
		ButtonClickedEreditaTutorial tutorial = Build.Add<ButtonClickedEreditaTutorial>(Build.Box(pannello, "tutorial", new Vector3(0, 0, -1), new Vector3(14, 10, 0.1f), "PopUp", 0));
		tutorial.testi = Pagine(pannello, 3);
		tutorial.cancel = Bottone(bottoni, "close", new Vector3(4, 3, -2));
		Build.Add<ButtonClickedEreditaClosePopUp>(tutorial.cancel).unloackAnimazioni = true;
		Build.Add<ButtonClickedEreditaFacebook>(Bottone(bottoni, "facebook", new Vector3(-2, -3, -2)));
		Build.Add<ButtonClickedEreditaVota>(Bottone(bottoni, "vota", new Vector3(2, -3, -2)));
		return root;
	}

	// Shown when the download of Baz's sounds fails: its button quits.
	[Prefab("popUp/PopUpErroreDownload")]
	public static GameObject PopUpErroreDownload()
	{
		GameObject root = new GameObject("PopUpErroreDownload");
		Build.Add<ButtonClickedEreditaClosePopUpErroreDonwload>(Bottone(Build.Child(root, "pannello", Vector3.zero), "esci", new Vector3(0, -1, -1)));
		return root;
	}

	static GameObject Telecamera(GameObject root, string name, Vector3 position, Quaternion rotation)
	{
		GameObject camera = Build.Child(root, name, position);
		camera.transform.localRotation = rotation;
		Build.Add<Camera>(camera);
		Build.Add<TouchDelegateEredita>(camera);
		return camera;
	}

	static GameObject[] Pagine(GameObject parent, int n)
	{
		GameObject[] pagine = new GameObject[n];
		for (int i = 0; i < n; i++)
		{
			pagine[i] = Build.Child(parent, "pagina_" + i, Vector3.zero);
			Build.Add<TextMesh>(pagine[i]).text = "Pagina " + (i + 1);
		}
		return pagine;
	}

	static GameObject Bottone(GameObject parent, string name, Vector3 position)
	{
		return Build.Box(parent, name, position, new Vector3(1, 0.5f, 0.1f), "PopUp", 0);
	}
}
