using UnityEngine;

// The DJ parts of the disco habitat, the hook a swipe down pulls, the video section it brings, the episode
// panel with its code keyboard, and their popups. The section sits half a unit in front of Baz (scale 6,
// so the script's slide from y 0.8 to 0.055 crosses the screen); its buttons and discs are in front of the
// Telone's box, which takes the other touches and finds Code and Gancio on layer 8.
public static class VideoPrefabs
{
	// Called by the disco habitat's builder: the lights and equalizers of the DJ.
	public static void AddDisco(GameObject habitat)
	{
		BazAmMiniApp dj = Build.Add<BazAmMiniApp>(habitat);
		dj.pulsanteOn = Build.Child(habitat, "pulsanteOn", new Vector3(-1.5f, 2.5f, -0.2f));
		dj.onOn = Build.Child(habitat, "onOn", new Vector3(-2.5f, 3.5f, 0));
		dj.airOn = Build.Child(habitat, "airOn", new Vector3(2.5f, 3.5f, 0));
		dj.equalizzatori = new EqualizzatoreMove[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject barra = Build.Child(habitat, "equalizzatore_" + i, new Vector3(i - 1.5f, -2.5f, 0));
			Build.Add<Animation>(barra);
			dj.equalizzatori[i] = Build.Add<EqualizzatoreMove>(barra);
		}
	}

	// Called by the Base scene's builder: the hook at the top of the screen; a swipe down on it opens the section.
	public static void AddVideoSwipe()
	{
		Build.Box(null, "videoSwipe", new Vector3(0, 4.6f, -0.2f), new Vector3(0.6f, 1.2f, 0.1f), "Untagged", 8);
	}

	// Telo (TeloZoom) carries PannelToMove with the hook down as far as the Telone comes in; on tall
	// screens it shrinks the Telone (toMove) from 0.98 to 0.7, which picks the script's smaller layout.
	[Prefab("scene/SezioneVideo")]
	public static GameObject SezioneVideo()
	{
		GameObject root = Build.Child(null, "SezioneVideo", new Vector3(0, 0, -0.5f));
		GameObject telo = Build.Child(root, "Telo", new Vector3(0, 0.15f, 0));
		Build.Add<Animation>(telo);
		TeloZoom zoom = Build.Add<TeloZoom>(telo);
		Build.Box(Build.Child(telo, "PannelToMove", Vector3.zero), "Gancio", new Vector3(0, 0, -1), new Vector3(3, 3, 1), "Untagged", 8);

		GameObject telone = Build.Box(root, "Telone", new Vector3(0, 0.8f, 0), new Vector3(3, 3, 0.01f), "Video", 0);
		zoom.toMove = telone;
		ButtonClickedEreditaSezioneVideo s = Build.Add<ButtonClickedEreditaSezioneVideo>(telone);
		s.code = Build.Box(telone, "Code", new Vector3(0.35f, -0.25f, -0.01f), new Vector3(0.12f, 0.05f, 0.01f), "Untagged", 8);
		s.codePress = Build.Child(telone, "CodePress", s.code.transform.localPosition);
		s.sketchON = Build.Child(telone, "SketchON", Vector3.zero);
		s.sketchOFF = Build.Child(telone, "SketchOFF", Vector3.zero);
		s.trailerON = Build.Child(telone, "TrailerON", Vector3.zero);
		s.trailerOFF = Build.Child(telone, "TrailerOFF", Vector3.zero);
		s.avanti = Build.Box(telone, "Avanti", new Vector3(0.4f, 0.05f, -0.01f), new Vector3(0.05f, 0.05f, 0.01f), "Untagged", 8);
		s.indietro = Build.Box(telone, "Indietro", new Vector3(-0.4f, 0.05f, -0.01f), new Vector3(0.05f, 0.05f, 0.01f), "Untagged", 8);
		// The discs lie on the x-z plane of allCd, which faces the camera with disc 1 at the top left.
		s.allCd = Build.Child(telone, "allCd", new Vector3(0, 0.05f, -0.02f));
		s.allCd.transform.localRotation = Quaternion.Euler(90, 180, 0);
		s.prefabCdON = (GameObject)Resources.Load("scene/CdON");
		s.prefabCdOFF = (GameObject)Resources.Load("scene/CdOFF");
		s.prefabCodePopUp = (GameObject)Resources.Load("scene/BazCode");
		Build.Add<ButtonClickedEreditaPuntoDomanda>(Bottone(telone, "PuntoDomanda", new Vector3(-0.35f, 0.25f, -0.01f)));
		Build.Add<ButtonClickedEreditaOpenCloseVideoSection>(Bottone(telone, "YouBaz", new Vector3(-0.35f, -0.25f, -0.01f)));
		// Scaled once built, as children made under a scaled parent keep their world scale.
		root.transform.localScale = Vector3.one * 6;
		telo.transform.localScale = Vector3.one * 0.061f;
		telone.transform.localScale = Vector3.one * 0.98f;
		return root;
	}

	[Prefab("scene/CdON")]
	public static GameObject CdON()
	{
		GameObject cd = Disco(Build.Box(null, "CdON", Vector3.zero, new Vector3(0.1f, 0.01f, 0.1f), "Video", 0));
		Build.Add<ButtonClickedEreditaCdClick>(cd);
		return cd;
	}

	[Prefab("scene/CdOFF")]
	public static GameObject CdOFF()
	{
		return Disco(new GameObject("CdOFF"));
	}

	static GameObject Disco(GameObject cd)
	{
		Build.Add<TextMesh>(Build.Child(cd, "number", Vector3.zero));
		return cd;
	}

	static GameObject Bottone(GameObject parent, string name, Vector3 position)
	{
		return Build.Box(parent, name, position, new Vector3(0.08f, 0.08f, 0.01f), "Video", 0);
	}

	// The episode panel: codex lies turned as allCd, so the tiles it lays out on its x-z plane face the
	// camera upright; a close button three levels under the root.
	[Prefab("scene/BazCode")]
	public static GameObject BazCode()
	{
		GameObject root = new GameObject("BazCode");
		GameObject codex = Build.Box(root, "codex", new Vector3(0, 0, -0.7f), new Vector3(1.1f, 0.01f, 0.5f), "Video", 0);
		((BoxCollider)codex.collider).center = new Vector3(-0.04f, 0, 0.12f);
		codex.transform.localRotation = Quaternion.Euler(90, 180, 0);
		codex.transform.localScale = Vector3.one * 6;
		ButtonClickedEreditaBazCode b = Build.Add<ButtonClickedEreditaBazCode>(codex);
		b.testoPuntata = (GameObject)Resources.Load("scene/TestoPuntata");
		b.materialFalse = new Material();
		b.prefabTastiera = (GameObject)Resources.Load("scene/TastieraSblocco");
		Build.Add<ButtonClickedEreditaClosePopUp>(Build.Box(Build.Child(Build.Child(root, "popUp", new Vector3(0, 0, -0.9f)), "bottoni", Vector3.zero), "ChiudiCode", new Vector3(0, -3, 0), new Vector3(1, 0.5f, 0.1f), "PopUp", 0));
		return root;
	}

	// An episode tile (scaled 0.017 by the panel): its text and its three states.
	[Prefab("scene/TestoPuntata")]
	public static GameObject TestoPuntata()
	{
		GameObject tile = Build.Box(null, "TestoPuntata", Vector3.zero, new Vector3(24, 6, 1), "Untagged", 8);
		Build.Add<TextMesh>(tile);
		Build.Add<MeshRenderer>(tile);
		Build.Child(tile, "codeBloccato", Vector3.zero);
		Build.Child(tile, "codeInvisibile", Vector3.zero);
		Build.Child(tile, "codeSbloccato", Vector3.zero);
		return tile;
	}

	// The code keyboard, laid out as the weather's.
	[Prefab("scene/TastieraSblocco")]
	public static GameObject TastieraSblocco()
	{
		TextMesh testo;
		GameObject tastiera = WeatherPrefabs.Tasti("TastieraSblocco", "TastieraCodice", out testo);
		Build.Add<ButtonClickedEreditaTastieraSblocco>(tastiera).text = testo;
		return tastiera.transform.parent.gameObject;
	}

	[Prefab("popUp/PopUpWifi")]
	public static GameObject PopUpWifi() { return PopUp("PopUpWifi", false); }

	[Prefab("popUp/PopUpVideo")]
	public static GameObject PopUpVideo() { return PopUp("PopUpVideo", false); }

	[Prefab("popUp/PopUpInserisciCode")]
	public static GameObject PopUpInserisciCode() { return PopUp("PopUpInserisciCode", false); }

	[Prefab("popUp/PopUpInserisciCodeErrato")]
	public static GameObject PopUpInserisciCodeErrato() { return PopUp("PopUpInserisciCodeErrato", false); }

	[Prefab("popUp/PopUpcodeEsatto5")]
	public static GameObject PopUpcodeEsatto5() { return PopUp("PopUpcodeEsatto5", false); }

	[Prefab("popUp/PopUpcodeEsatto6")]
	public static GameObject PopUpcodeEsatto6() { return PopUp("PopUpcodeEsatto6", false); }

	[Prefab("popUp/PopUpcodeEsatto7")]
	public static GameObject PopUpcodeEsatto7() { return PopUp("PopUpcodeEsatto7", false); }

	[Prefab("popUp/PopUpcodeEsatto8")]
	public static GameObject PopUpcodeEsatto8() { return PopUp("PopUpcodeEsatto8", false); }

	[Prefab("popUp/PopUpcodeEsatto9")]
	public static GameObject PopUpcodeEsatto9() { return PopUp("PopUpcodeEsatto9", false); }

	// The karate habitat's popup while episode 5 is locked: closing it gives Baz back his animations.
	[Prefab("popUp/PopUpGioco")]
	public static GameObject PopUpGioco() { return PopUp("PopUpGioco", true); }

	// Popup root, its frame in front of the section and the panel, the holder of its Chiudi button.
	static GameObject PopUp(string name, bool unlock)
	{
		GameObject root = new GameObject(name);
		GameObject bottoni = Build.Child(Build.Child(root, "popUp", new Vector3(0, 0, -2)), "bottoni", Vector3.zero);
		Build.Add<ButtonClickedEreditaClosePopUp>(Build.Box(bottoni, "Chiudi", new Vector3(0, -0.2f, 0), new Vector3(1, 0.5f, 0.1f), "PopUp", 0)).unloackAnimazioni = unlock;
		return root;
	}
}
