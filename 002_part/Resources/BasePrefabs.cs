using UnityEngine;

// Base's habitats (in swipe order), the first-launch popup and phone call, the ringing alarm popup and
// the dirty screen. Popups are made at the origin, their buttons in front of Baz toward the camera.
public static class BasePrefabs
{
	[Prefab("scene/HabitatNormale")]
	public static GameObject HabitatNormale()
	{
		GameObject root = Habitat("HabitatNormale");
		root.tag = "HabitatNormale";
		Build.Add<Animation>(root);
		SvegliaON icone = Build.Add<SvegliaON>(root);
		icone.@base = root;
		icone.svegliaOn = Icona(root, "svegliaON", new Vector3(-1.5f, 1.8f, 0));
		Icona(root, "svegliaOff", new Vector3(-1.5f, 1.8f, 0));
		return root;
	}

	[Prefab("scene/HabitatMeteo")]
	public static GameObject HabitatMeteo()
	{
		GameObject root = Habitat("HabitatMeteo");
		WeatherPrefabs.AddMeteo(root);
		return root;
	}

	[Prefab("scene/HabitatDj")]
	public static GameObject HabitatDj()
	{
		GameObject root = Habitat("HabitatDj");
		VideoPrefabs.AddDisco(root);
		return root;
	}

	[Prefab("scene/HabitatKarate")]
	public static GameObject HabitatKarate()
	{
		GameObject root = Habitat("HabitatKarate");
		Build.Add<CreateKarateController>(root).prefabKarate = (GameObject)Resources.Load("scene/Karate");
		return root;
	}

	// A habitat's root with its "miniApp": a tap on it starts the habitat's mini-app.
	public static GameObject Habitat(string name)
	{
		GameObject root = new GameObject(name);
		Build.Box(root, "miniApp", new Vector3(-1.5f, 2.5f, 0), new Vector3(1, 1, 0.2f), "miniApp", 8);
		return root;
	}

	static GameObject Icona(GameObject parent, string name, Vector3 position)
	{
		GameObject go = Build.Child(parent, name, position);
		Build.Add<MeshRenderer>(go);
		return go;
	}

	// The first-launch popup: its close button brings the phone call.
	[Prefab("popUp/PopUpAudio")]
	public static GameObject PopUpAudio()
	{
		GameObject root = new GameObject("PopUpAudio");
		Build.Add<ButtonClickedEreditaClosePopUpAudio>(Bottone(root, "chiudi"));
		return root;
	}

	// The phone ringing; answering plays a call, then the phone goes.
	[Prefab("scene/Telefono")]
	public static GameObject Telefono()
	{
		GameObject root = new GameObject("Telefono");
		GameObject rispondi = Bottone(root, "Rispondi");
		ButtonClickedEreditaRispondi b = Build.Add<ButtonClickedEreditaRispondi>(rispondi);
		b.source = Build.Add<AudioSource>(rispondi);
		b.buttonPush = Build.Child(rispondi, "cornettaAlzata", Vector3.zero);
		return root;
	}

	[Prefab("popUp/PopUpSvegliaSuona")]
	public static GameObject PopUpSvegliaSuona()
	{
		GameObject root = new GameObject("PopUpSvegliaSuona");
		GameObject spegni = Bottone(root, "spegni");
		// The alarm can come over the other popups, so its button stands in front of theirs.
		spegni.transform.localPosition = new Vector3(0, -1, -1.5f);
		Build.Add<ButtonClickedEreditaClosePopUpSvegliaSuona>(spegni);
		return root;
	}

	// The dirt over the screen; its mask is as large as the dirt texture it starts from.
	[Prefab("SchermoSporco")]
	public static GameObject SchermoSporco()
	{
		GameObject root = new GameObject("SchermoSporco");
		GameObject schermo = Build.Child(root, "schermo", new Vector3(0, 0, -8));
		SchermoSporco s = Build.Add<SchermoSporco>(schermo);
		s.source = Build.Add<AudioSource>(schermo);
		s.straccio = Build.Child(schermo, "straccio", Vector3.zero);
		Texture2D polvere = (Texture2D)Resources.Load("polvere_culling", typeof(Texture2D));
		Build.Add<MeshRenderer>(schermo).material.mainTexture = new Texture2D(polvere.width, polvere.height);
		return root;
	}

	// A popup button two levels under its root, as the close buttons destroy transform.parent.parent.
	static GameObject Bottone(GameObject root, string name)
	{
		return Build.Box(Build.Child(root, "pannello", Vector3.zero), name, new Vector3(0, -1, -1), new Vector3(1, 0.5f, 0.1f), "PopUp", 0);
	}
}
