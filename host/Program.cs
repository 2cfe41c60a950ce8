/*
 * Parses the command line into StandIn and Scenes settings, prepares a data folder and loads the
 * named level, then reads commands from standard input or a script file. Each command runs through
 * Run, which catches its exception and prints only the log lines added since the last call, so
 * output stays in step with the commands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

// The start: loads a level, then plays the player's part from commands, one a line, printing what the
// stand-in's log gained and what was asked.
public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length == 0)
		{
			Console.Error.WriteLine("usage: LEVEL [--screen WxH] [--offline] [--nowifi] [--data DIR] [--weather URL] [--news URL] [--script FILE]");
			return 2;
		}
		string data = null;
		TextReader input = Console.In;
		// The level name must be first; options start at index 1, and each option that takes a
		// value consumes the next argument.
		for (int i = 1; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--screen":
					string[] wh = args[++i].Split('x');
					StandIn.ScreenWidth = int.Parse(wh[0]);
					StandIn.ScreenHeight = int.Parse(wh[1]);
					break;
				// --offline also turns WiFi off, while --nowifi keeps the connection online.
				case "--offline": StandIn.Online = false; StandIn.WiFi = false; break;
				case "--nowifi": StandIn.WiFi = false; break;
				case "--data": data = args[++i]; break;
				case "--weather": Scenes.WeatherUrl = args[++i]; break;
				case "--news": Scenes.NewsUrl = args[++i]; break;
				case "--script": input = new StreamReader(args[++i]); break;
			}
		}
		// Without --data a new temporary folder is used, so the run starts with a freshly created
		// database.
		if (data == null)
			HostData.Fresh();
		else
			HostData.Prepare(Path.GetFullPath(data));
		Scenes.RegisterAll();
		StandIn.Reset();
		// seen counts the log lines already printed and is passed by reference, so each Run prints
		// only the lines added since the previous one.
		int seen = 0;
		Run(() => { StandIn.LoadLevel(args[0]); StandIn.Frames(2); }, ref seen);
		string line;
		while ((line = input.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			Console.WriteLine("> " + line);
			if (line == "quit")
				break;
			// The line is split only once, so "type hello world" gives the verb "type" and keeps
			// "hello world", space included, as rest.
			string[] w = line.Split(' ', 2);
			string rest = w.Length > 1 ? w[1] : "";
			Run(() => Command(w[0], rest), ref seen);
		}
		return 0;
	}

	/// <summary>
	/// A thrown exception is printed as a line starting with "!", and the loop keeps reading; the
	/// new log lines are printed in either case.
	/// </summary>
	static void Run(Action action, ref int seen)
	{
		try
		{
			action();
		}
		catch (Exception e)
		{
			Console.WriteLine("! " + e.GetType().Name + ": " + e.Message);
		}
		for (; seen < StandIn.Log.Count; seen++)
			Console.WriteLine("  " + StandIn.Log[seen]);
	}

	static void Command(string verb, string rest)
	{
		string[] a = rest.Split(' ');
		switch (verb)
		{
			case "tap": StandIn.Tap(rest); break;
			case "tapall":
				// The matches are collected first and checked again before each tap, because one
				// tap can deactivate or destroy another object with the same name.
				List<GameObject> all = Active().Where(g => g.name == rest).ToList();
				Console.WriteLine("  tapping " + all.Count);
				foreach (GameObject go in all)
					if (go != null && go.active)
						StandIn.Tap(go);
				break;
			case "hold": StandIn.Hold(a[0], Num(a[1]), a.Length > 2 ? a[2] : null); break;
			case "drag": StandIn.Drag(a[0], Num(a[1]), Num(a[2])); break;
			case "pinch": StandIn.Pinch(a[0], Num(a[1])); break;
			case "type":
				// Each character taps the object with that name and a space taps 1Spazio, so the
				// keyboard must already be in the scene.
				foreach (char c in rest)
					StandIn.Tap(c == ' ' ? "1Spazio" : c.ToString());
				break;
			case "wait":
				// On the real clock, as the player waits: requests that leave the app take real time.
				for (float t = 0; t < Num(rest); t += StandIn.FrameTime)
				{
					StandIn.Frame();
					System.Threading.Thread.Sleep((int)(StandIn.FrameTime * 1000));
				}
				break;
			case "show": Show(rest); break;
			case "prefs": Console.WriteLine(File.Exists(PrefsFile()) ? File.ReadAllText(PrefsFile()) : "  (none)"); break;
			default: Console.WriteLine("  unknown command: " + verb); break;
		}
	}

	static float Num(string s)
	{
		// With the invariant culture, "1.5" parses the same whatever decimal separator the machine
		// uses.
		return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
	}

	static IEnumerable<GameObject> Active()
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Select(t => t.gameObject).Where(g => g.active);
	}

	static string PrefsFile()
	{
		// When no file matches, the empty string fails File.Exists and prefs prints "(none)".
		return Directory.GetFiles(Application.persistentDataPath, "*prefs*").FirstOrDefault() ?? "";
	}

	static void Show(string name)
	{
		GameObject go = StandIn.Find(name) ?? Active().FirstOrDefault(g => g.name == name);
		if (go == null)
		{
			Console.WriteLine("  " + name + ": not in the scene (or inactive)");
			return;
		}
		Transform t = go.transform;
		StringBuilder sb = new StringBuilder();
		sb.Append("  " + go.name + ": active " + go.active + ", position " + t.position + ", scale " + t.localScale);
		TextMesh text = (TextMesh)go.GetComponent(typeof(TextMesh));
		if (text != null)
			sb.Append(", text \"" + text.text + "\"");
		if (go.renderer != null)
			sb.Append(", renderer " + (go.renderer.enabled ? "on" : "off"));
		Animation anim = go.animation;
		if (anim != null && anim.isPlaying)
			sb.Append(", playing " + string.Join(" ", Clips(anim)));
		SkinnedMorphTargets morph = (SkinnedMorphTargets)go.GetComponent(typeof(SkinnedMorphTargets));
		if (morph != null)
			sb.Append(", weights " + string.Join(" ", morph.blendWeights.Select(x => x.ToString("0.00"))));
		List<string> children = new List<string>();
		foreach (Transform c in t)
			children.Add(c.name + (c.gameObject.active ? "" : " (off)"));
		if (children.Count > 0)
			sb.Append("\n    children: " + string.Join(", ", children));
		Console.WriteLine(sb.ToString());
	}

	static IEnumerable<string> Clips(Animation anim)
	{
		foreach (AnimationState s in anim)
			if (anim.IsPlaying(s.name))
				yield return s.name;
	}
}
