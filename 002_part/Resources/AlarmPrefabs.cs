/*
 * Builds the alarm panel and its popups in code, each public method returning a new root.
 * SvegliaAll creates a SvegliaMiniApp and fills its fields with objects built under it: an audio
 * source, two named meshes, three TextMeshes and the buttons made by Arrow, each holding a
 * reference back to the component. The popups share PopUp's root, popUp and bottoni chain, and
 * Tasto adds their ButtonClicked subclasses.
 */
using UnityEngine;

// The alarm panel the normale habitat's miniApp opens, and the popups it shows.
public static class AlarmPrefabs
{
	[Prefab("scene/SvegliaAll")]
	public static GameObject SvegliaAll()
	{
		GameObject root = new GameObject("SvegliaAll");
		GameObject go = Build.Child(root, "sveglia", Vector3.zero);
		Build.Add<Animation>(go);
		SvegliaMiniApp s = Build.Add<SvegliaMiniApp>(go);
		s.source = Build.Add<AudioSource>(go);
		// Two blank meshes; index 0 is also the one assigned to the SuonoON button's MeshFilter
		// below.
		s.mesh = new Mesh[] { new Mesh(), new Mesh() };
		s.mesh[0].name = "SuonoON";
		s.mesh[1].name = "SuonoOFF";
		s.oreText = Text(go, "oreText", new Vector3(-1.8f, 1.2f, -0.5f), "- -");
		s.minutiText = Text(go, "minutiText", new Vector3(1.1f, 1.2f, -0.5f), "- -");
		s.suoneriaText = Text(go, "suoneriaText", new Vector3(0, 0.4f, -0.5f), "");
		Arrow(go, s, "SxOre", -2.5f, 1.2f);
		Arrow(go, s, "DxOre", -1.1f, 1.2f);
		Arrow(go, s, "SxMinuti", 0.4f, 1.2f);
		Arrow(go, s, "DxMinuti", 1.8f, 1.2f);
		Arrow(go, s, "SxSuoneria", -1.5f, 0.4f);
		Arrow(go, s, "DxSuoneria", 1.5f, 0.4f);
		Build.Add<MeshFilter>(Arrow(go, s, "SuonoON", 2.5f, 0.4f)).mesh = s.mesh[0];
		s.cestinoOn = Arrow(go, s, "CestinoOn", -1.5f, -0.4f);
		// CestinoOff gets no collider and takes CestinoOn's local position, so only CestinoOn
		// receives touches there.
		s.cestinoOff = Build.Child(go, "CestinoOff", s.cestinoOn.transform.localPosition);
		s.ok = Arrow(go, s, "Ok", 0, -0.4f);
		Arrow(go, s, "Annulla", 1.5f, -0.4f);
		return root;
	}

	[Prefab("popUp/PopUpSveglia")]
	public static GameObject PopUpSveglia()
	{
		return Info("PopUpSveglia", false);
	}

	[Prefab("popUp/PopUpSvegliaAnnullata")]
	public static GameObject PopUpSvegliaAnnullata()
	{
		return Info("PopUpSvegliaAnnullata", false);
	}

	[Prefab("popUp/PopUpSvegliaConfermata")]
	public static GameObject PopUpSvegliaConfermata()
	{
		return Info("PopUpSvegliaConfermata", true);
	}

	[Prefab("popUp/PopUpSvegliaConferma")]
	public static GameObject PopUpSvegliaConferma()
	{
		GameObject bottoni;
		GameObject root = PopUp("PopUpSvegliaConferma", out bottoni);
		Text(bottoni, "TestoSveglia", new Vector3(0, 0.5f, 0), "Vuoi la sveglia alle ");
		Tasto<ButtonClickedEreditaConfermaSveglia>(bottoni, "ConfermaSi", -1);
		Tasto<ButtonClickedEreditaClosePopUp>(bottoni, "ConfermaNo", 1);
		return root;
	}

	[Prefab("popUp/PopUpSvegliaUscita")]
	public static GameObject PopUpSvegliaUscita()
	{
		GameObject bottoni;
		GameObject root = PopUp("PopUpSvegliaUscita", out bottoni);
		Tasto<ButtonClickedEreditaUscitaSveglia>(bottoni, "UscitaSi", -1);
		Tasto<ButtonClickedEreditaClosePopUp>(bottoni, "UscitaNo", 1);
		return root;
	}

	// A panel button that hands its object's name to the panel; the arrows repeat while held.
	static GameObject Arrow(GameObject panel, SvegliaMiniApp s, string name, float x, float y)
	{
		// Every panel button is a 0.5 square box at z -0.5, tagged Bottone, on layer 0. y sets its
		// row: 1.2 for the Ore and Minuti arrows, 0.4 for Suoneria and SuonoON, and -0.4 for
		// CestinoOn, Ok and Annulla.
		GameObject go = Build.Box(panel, name, new Vector3(x, y, -0.5f), new Vector3(0.5f, 0.5f, 0.1f), "Bottone", 0);
		ButtonClickedEreditaSvegliaCode b = Build.Add<ButtonClickedEreditaSvegliaCode>(go);
		b.svegliaMiniApp = s;
		// True for the six Sx/Dx arrows, false for SuonoON, CestinoOn, Ok and Annulla.
		b.repeat = name.StartsWith("Sx") || name.StartsWith("Dx");
		return go;
	}

	static TextMesh Text(GameObject parent, string name, Vector3 localPosition, string text)
	{
		TextMesh t = Build.Add<TextMesh>(Build.Child(parent, name, localPosition));
		t.text = text;
		return t;
	}

	// Popup root, its frame, and the holder of its buttons: the close scripts destroy three levels up.
	static GameObject PopUp(string name, out GameObject bottoni)
	{
		GameObject root = new GameObject(name);
		// popUp sits at z -2 under the root, and bottoni adds no offset, so the buttons end up at
		// z -2.
		bottoni = Build.Child(Build.Child(root, "popUp", new Vector3(0, 0, -2)), "bottoni", Vector3.zero);
		return root;
	}

	static GameObject Info(string name, bool unlock)
	{
		GameObject bottoni;
		GameObject root = PopUp(name, out bottoni);
		// Only PopUpSvegliaConfermata passes true, which sets unloackAnimazioni on its Chiudi
		// button.
		Tasto<ButtonClickedEreditaClosePopUp>(bottoni, "Chiudi", 0).unloackAnimazioni = unlock;
		return root;
	}

	static T Tasto<T>(GameObject bottoni, string name, float x) where T : ButtonClicked
	{
		// An x of -1 and 1 puts two buttons side by side, and 0 centres one; all sit at y -0.2 as
		// 1 by 0.5 boxes tagged PopUp.
		return Build.Add<T>(Build.Box(bottoni, name, new Vector3(x, -0.2f, 0), new Vector3(1, 0.5f, 0.1f), "PopUp", 0));
	}
}
