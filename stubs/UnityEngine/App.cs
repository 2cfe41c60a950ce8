// Stands in for the engine's application services: Application, Time, Screen, Debug, PlayerPrefs, Resources, Input, device settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer, Android }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum iPhoneNetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaWiFiNetwork }
	public enum iPhoneGeneration { Unknown, iPhone, iPhone3G, iPhone3GS, iPodTouch1Gen, iPodTouch2Gen, iPodTouch3Gen, iPad1Gen, iPodTouch4Gen, iPad2Gen }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public static class Application
	{
		/// <summary>
		/// Always Android here, where Unity reports the platform the player actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		/// <summary>
		/// Always false here; in Unity it is true while running inside the editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static string persistentDataPath { get { return StandIn.DataPath; } }
		public static NetworkReachability internetReachability
		{
			get { return !StandIn.Online ? NetworkReachability.NotReachable : StandIn.WiFi ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.ReachableViaCarrierDataNetwork; }
		}

		/// <summary>
		/// Only recorded; Unity opens the address in the device's browser.
		/// </summary>
		public static void OpenURL(string url) { StandIn.Record("url: " + url); }
		/// <summary>
		/// Sends OnApplicationQuit to awoken behaviours but, unlike Unity's player, never exits.
		/// </summary>
		public static void Quit()
		{
			StandIn.Record("quit");
			foreach (Component c in Engine.components.ToArray())
				if (c is MonoBehaviour b && b.awoken)
					Engine.Send(b, "OnApplicationQuit", null, false);
		}
		// Both load at the end of the frame.
		public static void LoadLevel(string name) { Engine.nextLevel = name; }
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			Engine.nextLevel = levelName;
			return Engine.nextOp = new AsyncOperation();
		}
	}

	public static class iPhoneSettings
	{
		/// <summary>
		/// Always Unknown here; Unity gives the device's actual generation.
		/// </summary>
		public static iPhoneGeneration generation { get { return iPhoneGeneration.Unknown; } }
		public static iPhoneNetworkReachability internetReachability
		{
			get { return (iPhoneNetworkReachability)(int)Application.internetReachability; }
		}
	}

	public static class Handheld
	{
		/// <summary>
		/// Only recorded and nothing plays; Unity shows the movie full screen.
		/// </summary>
		public static void PlayFullScreenMovie(string path) { StandIn.Record("movie: " + path); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
		public static int frameCount { get; internal set; }
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static int width { get { return StandIn.ScreenWidth; } }
		public static int height { get { return StandIn.ScreenHeight; } }
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
	}

	public static class Debug
	{
		public static void Log(object message) { StandIn.Record("debug: " + message); }
		public static void LogError(object message) { StandIn.Record("error: " + message); }
	}

	// Kept in persistentDataPath/playerprefs.txt, one "i|s<tab>key<tab>value" a line, written on each change.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;
		static string loadedFrom;
		static string File { get { return Path.Combine(StandIn.DataPath, "playerprefs.txt"); } }

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs != null && loadedFrom == StandIn.DataPath)
					return prefs;
				prefs = new Dictionary<string, object>();
				loadedFrom = StandIn.DataPath;
				if (System.IO.File.Exists(File))
					foreach (string line in System.IO.File.ReadAllLines(File))
					{
						string[] p = line.Split('\t');
						string v = Uri.UnescapeDataString(p[2]);
						prefs[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? (object)int.Parse(v) : v;
					}
				return prefs;
			}
		}
		internal static void Reload() { prefs = null; }

		public static void Save()
		{
			Directory.CreateDirectory(StandIn.DataPath);
			System.IO.File.WriteAllLines(File, Prefs.Select(e => (e.Value is int ? "i\t" : "s\t") + Uri.EscapeDataString(e.Key) + "\t" + Uri.EscapeDataString(e.Value.ToString())));
		}
		public static int GetInt(string key, int defaultValue = 0) { object v; return Prefs.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return Prefs.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		/// <summary>
		/// Written to the file at once here; Unity keeps changes in memory until Save or quit.
		/// </summary>
		public static void SetInt(string key, int value) { Prefs[key] = value; Save(); }
		public static void SetString(string key, string value) { Prefs[key] = value; Save(); }
		public static void DeleteKey(string key) { Prefs.Remove(key); Save(); }
	}

	// On a public static method returning an asset (a GameObject, or e.g. an AudioClip): Resources.Load(path) builds it.
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class PrefabAttribute : Attribute
	{
		public readonly string path;
		public PrefabAttribute(string path) { this.path = path; }
	}

	public static class Resources
	{
		static Dictionary<string, MethodInfo> builders;
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		// The project's prefab for the path, built once as an asset; else a blank placeholder of the type asked.
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o;
			MethodInfo m;
			if (!cache.TryGetValue(path, out o) && Builders.TryGetValue(path, out m))
			{
				Engine.assetDepth++;
				try
				{
					cache[path] = o = (Object)m.Invoke(null, BindingFlags.DoNotWrapExceptions, null, null, null);
				}
				finally
				{
					Engine.assetDepth--;
				}
			}
			if (systemTypeInstance.IsInstanceOfType(o))
				return o;
			// Unity gives null for a path without an asset; here a placeholder is made, cached
			// under path and type.
			string key = path + "\n" + systemTypeInstance.Name;
			if (cache.TryGetValue(key, out o))
				return o;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject))
			{
				Engine.assetDepth++;
				o = new GameObject(name);
				Engine.assetDepth--;
			}
			else
			{
				o = (Object)Activator.CreateInstance(systemTypeInstance, true);
				o.name = name;
			}
			return cache[key] = o;
		}

		static Dictionary<string, MethodInfo> Builders
		{
			get
			{
				if (builders != null)
					return builders;
				builders = new Dictionary<string, MethodInfo>();
				try
				{
					Assembly.Load("Game");
				}
				catch (IOException)
				{
				}
				string stubs = typeof(PrefabAttribute).Assembly.GetName().Name;
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
					if (a.GetReferencedAssemblies().Any(n => n.Name == stubs))
						foreach (Type t in a.GetTypes())
							foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Static))
								foreach (PrefabAttribute p in m.GetCustomAttributes<PrefabAttribute>())
									builders[p.path] = m;
				return builders;
			}
		}
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	// Fed by StandIn.SetTouches; the mouse is the first touch.
	public static class Input
	{
		static Touch[] current = new Touch[0];
		internal static Touch[] next = current;
		static Vector3 mouse;

		internal static void Next()
		{
			current = next;
			if (current.Length > 0)
				mouse = current[0].position;
		}
		internal static void Clear()
		{
			current = next = new Touch[0];
			mouse = Vector3.zero;
		}

		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int index) { return current[index]; }
		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Any button but 0 is always false here, where Unity reports the right and middle mouse
		/// buttons.
		/// </summary>
		public static bool GetMouseButton(int button)
		{
			return button == 0 && current.Any(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled);
		}
	}
}
