/*
 * Builds the karate game's objects in code rather than loading assets: each public method, marked
 * with a Prefab path, returns freshly made objects, and nothing is cached, so every call makes a
 * new tree. The private helpers give the shared shapes. They make roots without a parent, and
 * collider boxes through Build.Box that FingerManager's raycasts can find. They also add the
 * Animation and TextMesh components the game's scripts read. The AudioClip methods are the
 * exception: they return whatever Resources.Load finds under the bare clip name.
 */
using UnityEngine;

// The karate game's prefabs: seen from above (the game's camera looks down the y axis), buttons and
// flies are boxes its touches hit.
public static class KaratePrefabs
{
	/// <summary>
	/// Thin on y (0.01) because the camera looks down y: the 0.2 by 0.1 face on x-z is what a touch
	/// ray crosses.
	/// </summary>
	static readonly Vector3 ButtonSize = new Vector3(0.2f, 0.01f, 0.1f);

	static GameObject Root(string name, Vector3 position)
	{
		// With a null parent, Build.Child leaves the object at the scene root, so the
		// localPosition it sets is the world position.
		return Build.Child(null, name, position);
	}

	static GameObject Button(GameObject parent, string name, Vector3 localPosition)
	{
		// The box collider is what FingerManager's raycast records when a finger goes down;
		// ButtonBehaviourBAZ then gets that finger's FingerEnd.
		GameObject button = Build.Box(parent, name, localPosition, ButtonSize, "Untagged", 0);
		Build.Add<ButtonBehaviourBAZ>(button);
		return button;
	}

	// A dialog whose show/dismiss play its clip forwards and backwards.
	static GameObject Dialog(string name)
	{
		// Dialogs sit at y 0.3, above the hud roots at 0.1, so they are nearer the
		// downward-looking camera.
		GameObject dialog = Root(name, new Vector3(0, 0.3f, 0));
		Build.Add<Animation>(dialog);
		return dialog;
	}

	static GameObject Text(string name, Vector3 position, bool animated)
	{
		GameObject text = Root(name, position);
		Build.Add<TextMesh>(text);
		// Only the catch and level texts get an Animation; the timer text is plain.
		if (animated)
			Build.Add<Animation>(text);
		return text;
	}

	static GameObject Flier(string name)
	{
		// Made at the origin with no parent, so whoever spawns a fly places it; 0.08 by 0.08 is
		// its touchable face.
		GameObject fly = Build.Box(null, name, Vector3.zero, new Vector3(0.08f, 0.02f, 0.08f), "Untagged", 0);
		Build.Add<Animation>(fly);
		return fly;
	}

	[Prefab("instructions")] public static GameObject Instructions()
	{
		GameObject instructions = Dialog("instructions");
		Button(instructions, "btn_play", new Vector3(0, 0, -0.25f));
		return instructions;
	}

	[Prefab("hudTop")] public static GameObject HudTop() { return Root("hudTop", new Vector3(0, 0.1f, 0.4f)); }

	[Prefab("hudBottom")] public static GameObject HudBottom() { return Root("hudBottom", new Vector3(0, 0.1f, -0.4f)); }

	// ExitButton goes on the root, which the button reports to.
	[Prefab("exitButton")] public static GameObject ExitButton()
	{
		GameObject exit = Root("exitButton", new Vector3(0.3f, 0.1f, -0.4f));
		// No ButtonBehaviourProxy lies above btn_quit, so ButtonBehaviourBAZ falls back to
		// SendMessageUpwards.
		Button(exit, "btn_quit", Vector3.zero);
		return exit;
	}

	[Prefab("catchText")] public static GameObject CatchText()
	{
		GameObject text = Text("catchText", new Vector3(-0.3f, 0.1f, -0.4f), true);
		// CatchText.Update rewrites this TextMesh every frame with nextNum.
		Build.Add<CatchText>(text);
		return text;
	}

	/// <summary>
	/// Same position as the hudTop root.
	/// </summary>
	[Prefab("timerText")] public static GameObject TimerText() { return Text("timerText", new Vector3(0, 0.1f, 0.4f), false); }

	[Prefab("levelText")] public static GameObject LevelText() { return Text("levelText", new Vector3(0, 0.2f, 0), true); }

	[Prefab("results")] public static GameObject Results() { return Root("results", new Vector3(0, 0.1f, 0)); }

	[Prefab("result0")] public static GameObject Result0() { return Result("result0"); }

	[Prefab("result1")] public static GameObject Result1() { return Result("result1"); }

	[Prefab("result2")] public static GameObject Result2() { return Result("result2"); }

	// Results points the proxy at itself, so both buttons reach its buttonAction.
	static GameObject Result(string name)
	{
		GameObject result = Root(name, Vector3.zero);
		// ButtonBehaviourBAZ stops at the first proxy it meets walking up, so btn_redo and
		// btn_exit never use SendMessageUpwards.
		Build.Add<ButtonBehaviourProxy>(result);
		Button(result, "btn_redo", new Vector3(-0.15f, 0.05f, -0.25f));
		Button(result, "btn_exit", new Vector3(0.15f, 0.05f, -0.25f));
		return result;
	}

	[Prefab("exitConfirmation")] public static GameObject ExitConfirmation()
	{
		GameObject dialog = Dialog("exitConfirmation");
		// The names matter: ExitConfirmation.buttonAction confirms only for a button named
		// btn_yes, and any other name dismisses with false.
		Button(dialog, "btn_yes", new Vector3(-0.15f, 0, -0.1f));
		Button(dialog, "btn_no", new Vector3(0.15f, 0, -0.1f));
		return dialog;
	}

	[Prefab("svegliaConfirmation")] public static GameObject SvegliaConfirmation()
	{
		GameObject dialog = Dialog("svegliaConfirmation");
		Button(dialog, "btn_ok", new Vector3(0, 0, -0.1f));
		return dialog;
	}

	[Prefab("fly")] public static GameObject Fly() { return Flier("fly"); }

	[Prefab("ladybug")] public static GameObject Ladybug() { return Flier("ladybug"); }

	// Fly keeps this local position as the marker's offset under the fly.
	[Prefab("flyTouchedBg")] public static GameObject FlyTouchedBg() { return Root("flyTouchedBg", new Vector3(0, -0.005f, 0)); }

	[Prefab("flyHighlight")] public static GameObject FlyHighlight() { return Root("flyHighlight", Vector3.zero); }

	[Prefab("stick")] public static GameObject Stick()
	{
		GameObject stick = Root("stick", Vector3.zero);
		Build.Add<Animation>(stick);
		// The trail is a child, so it follows the stick's animated motion.
		Build.Add<TrailRenderer>(Build.Child(stick, "stickTrail", Vector3.zero));
		return stick;
	}

	// Four plants at the corners of the field; each branch is a body the impulse pushes.
	[Prefab("background")] public static GameObject Background()
	{
		// y -0.05 puts the field below every other karate object, furthest from the camera.
		GameObject background = Root("background", new Vector3(0, -0.05f, 0));
		for (int i = 0; i < 4; i++)
		{
			// i=0 gives (-0.45, 0, 0.55), i=1 (0.45, 0, 0.55), i=2 (-0.45, 0, -0.55), i=3 (0.45,
			// 0, -0.55).
			GameObject plant = Build.Child(background, "plant_" + i, new Vector3(i % 2 == 0 ? -0.45f : 0.45f, 0, i < 2 ? 0.55f : -0.55f));
			// Background.pickedFlyAt finds these Plant components with GetComponentsInChildren and
			// passes each its distance to the picked fly.
			Build.Add<Plant>(plant);
			// Branch j sits at height 0.01*j (0, then 0.01); gravity is off so the bodies hold
			// still until pushed.
			for (int j = 0; j < 2; j++)
				Build.Add<Rigidbody>(Build.Child(plant, "branch_" + j, new Vector3(0, 0.01f * j, 0))).useGravity = false;
		}
		return background;
	}

	[Prefab("loadingScreen_0")] public static GameObject LoadingScreen0() { return Root("loadingScreen_0", Vector3.zero); }

	[Prefab("loadingScreen_1")] public static GameObject LoadingScreen1() { return Root("loadingScreen_1", Vector3.zero); }

	[Prefab("loadingScreen_2")] public static GameObject LoadingScreen2() { return Root("loadingScreen_2", Vector3.zero); }

	[Prefab("loadingScreen_3")] public static GameObject LoadingScreen3() { return Root("loadingScreen_3", Vector3.zero); }

	// The alarm's ringtones, which KarateBaz.sveglia loads without a type: blank clips of their names.
	static AudioClip Sound(string name) { return (AudioClip)Resources.Load(name, typeof(AudioClip)); }

	/// <summary>
	/// The Prefab path is under audio/BAZSveglia but the load uses the bare name sveglia_N;
	/// Resources.Load returns null when nothing has that name, and the cast keeps the null.
	/// </summary>
	[Prefab("audio/BAZSveglia/sveglia_0")] public static AudioClip Sveglia0() { return Sound("sveglia_0"); }

	[Prefab("audio/BAZSveglia/sveglia_1")] public static AudioClip Sveglia1() { return Sound("sveglia_1"); }

	[Prefab("audio/BAZSveglia/sveglia_2")] public static AudioClip Sveglia2() { return Sound("sveglia_2"); }

	[Prefab("audio/BAZSveglia/sveglia_3")] public static AudioClip Sveglia3() { return Sound("sveglia_3"); }

	[Prefab("audio/BAZSveglia/sveglia_4")] public static AudioClip Sveglia4() { return Sound("sveglia_4"); }

	[Prefab("audio/BAZSveglia/sveglia_5")] public static AudioClip Sveglia5() { return Sound("sveglia_5"); }

	[Prefab("audio/BAZSveglia/sveglia_6")] public static AudioClip Sveglia6() { return Sound("sveglia_6"); }

	// The object CreateKarateController makes once in Base (its prefabKarate), kept across levels.
	[Prefab("scene/Karate")] public static GameObject Karate()
	{
		GameObject karate = Root("Karate", Vector3.zero);
		Build.Add<KarateBazLoad>(karate);
		return karate;
	}
}
