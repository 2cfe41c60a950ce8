using UnityEngine;

// The weather's views: the city keyboard and the forecast view the meteo habitat carries. Both sit 5 units
// in front of the camera, between it and Baz; the keyboard's keys are on layer 8 in front of its 1Sfondo,
// and the box that takes its touches (layer 0) covers them.
public static class WeatherPrefabs
{
	[Prefab("scene/Tastiera")]
	public static GameObject Tastiera()
	{
		TextMesh testo;
		GameObject tastiera = Tasti("Tastiera", "TastieraMeteo", out testo);
		Build.Add<ButtonClickedEreditaTastiera>(tastiera).text = testo;
		return tastiera.transform.parent.gameObject;
	}

	// A keyboard's touch box under its root, with its 1Sfondo, its 1Testo and its keys: the weather's and
	// the episode codes' keyboards share it.
	public static GameObject Tasti(string name, string boxName, out TextMesh testo)
	{
		GameObject tastiera = Build.Box(new GameObject(name), boxName, new Vector3(0, 0, -5), new Vector3(6.4f, 3.6f, 0.1f), "Tastiera", 0);
		((BoxCollider)tastiera.collider).center = new Vector3(0, -1, 0);
		Build.Add<Animation>(tastiera);
		Build.Box(tastiera, "1Sfondo", new Vector3(0, -1, 0.2f), new Vector3(6.4f, 3.6f, 0.1f), "Untagged", 8);
		GameObject riga = Tasto(tastiera, "1Testo", new Vector3(-0.4f, 0.3f, 0), 5);
		Build.Add<MeshRenderer>(riga);
		testo = Build.Add<TextMesh>(riga);
		string[] righe = { "QWERTYUIOP", "ASDFGHJKL", "ZXCVBNM" };
		for (int r = 0; r < righe.Length; r++)
			for (int i = 0; i < righe[r].Length; i++)
				Tasto(tastiera, righe[r][i].ToString(), new Vector3((i - (righe[r].Length - 1) / 2f) * 0.6f, -0.5f - r * 0.6f, 0), 0.55f);
		Tasto(tastiera, "releaseTastiera", new Vector3(2.7f, 0.3f, 0), 0.55f);
		Tasto(tastiera, "1Cancella", new Vector3(-2.4f, -2.3f, 0), 1.2f);
		Tasto(tastiera, "1Spazio", new Vector3(0, -2.3f, 0), 2.4f);
		Tasto(tastiera, "1Invio", new Vector3(2.4f, -2.3f, 0), 1.2f);
		return tastiera;
	}

	static GameObject Tasto(GameObject tastiera, string name, Vector3 position, float width)
	{
		return Build.Box(tastiera, name, position, new Vector3(width, 0.55f, 0.1f), "Untagged", 8);
	}

	// The forecast view of the meteo habitat: called by the habitat's builder; hidden until a forecast comes.
	public static void AddMeteo(GameObject habitat)
	{
		MeteoMiniApp app = Build.Add<MeteoMiniApp>(habitat);
		Build.Add<MeteoMiniAppCSharp>(habitat);
		Build.Add<DbAccess>(habitat);
		app.vista = Build.Child(habitat, "VistaMeteo", new Vector3(0, 0, -5));
		app.testoCitta = Testo(app.vista, "MeteoCitta", 1.8f);
		app.testoData = Testo(app.vista, "MeteoData", 1.2f);
		app.testoDescrizione = Testo(app.vista, "MeteoDescrizione", 0.6f);
		app.testoMax = Testo(app.vista, "MeteoMax", 0);
		app.testoMin = Testo(app.vista, "MeteoMin", -0.6f);
		app.testoPioggia = Testo(app.vista, "MeteoPioggia", -1.2f);
		Cambio(app, "MeteoIndietro", -3, -1);
		Cambio(app, "MeteoAvanti", 3, 1);
		Build.Add<ButtonClickedEreditaExitMeteo>(Bottone(app, "ExitMeteo", new Vector3(3, 1.8f, 0))).meteoMiniApp = app;
		app.vista.SetActiveRecursively(false);
	}

	static TextMesh Testo(GameObject vista, string name, float y)
	{
		return Build.Add<TextMesh>(Build.Child(vista, name, new Vector3(0, y, 0)));
	}

	static void Cambio(MeteoMiniApp app, string name, float x, int step)
	{
		ButtonClickedEreditaChangeMeteo b = Build.Add<ButtonClickedEreditaChangeMeteo>(Bottone(app, name, new Vector3(x, -1.5f, 0)));
		b.addValue = step;
		b.meteoMiniApp = app;
	}

	static GameObject Bottone(MeteoMiniApp app, string name, Vector3 position)
	{
		return Build.Box(app.vista, name, position, new Vector3(0.8f, 0.8f, 0.1f), "Bottone", 0);
	}
}
