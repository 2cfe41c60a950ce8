// Stands in for the player and the device: the control of the engine stand-in for the host and the tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace UnityEngine
{
	public static class StandIn
	{
		public static string DataPath = Path.Combine(Path.GetTempPath(), "standin-" + Environment.ProcessId);
		public static int ScreenWidth = 960, ScreenHeight = 640;
		public static bool WiFi = true;
		static bool online = true;
		static readonly IWebProxy network = WebRequest.DefaultWebProxy;
		// Without network no request gets out: a WWW fails at once, and .NET's web requests go to a
		// proxy whose name does not resolve.
		public static bool Online
		{
			get { return online; }
			set { online = value; WebRequest.DefaultWebProxy = value ? network : new WebProxy("http://offline.invalid"); }
		}
		public static float FrameTime = 1f / 30f;
		public static readonly List<string> Log = new List<string>();

		public static void Reset()
		{
			Engine.Clear();
			Resources.cache.Clear();
			PlayerPrefs.Reload();
			Input.Clear();
			Log.Clear();
			Time.time = Time.deltaTime = 0;
			Time.frameCount = 0;
			Time.timeScale = 1;
		}

		public static void RegisterScene(string level, Action builder) { Engine.scenes[level] = builder; }
		public static void LoadLevel(string level) { Engine.Load(level); }
		public static void Frame() { Engine.Frame(); }
		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++)
				Frame();
		}
		public static void Wait(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f; t += FrameTime)
				Frame();
		}
		public static void Record(string line) { Log.Add(line); }

		public static void SetTouches(params Touch[] touches) { Input.next = touches; }
		public static Touch MakeTouch(int fingerId, Vector2 position, TouchPhase phase, Vector2 deltaPosition)
		{
			return new Touch { fingerId = fingerId, position = position, phase = phase, deltaPosition = deltaPosition };
		}

		public static GameObject Find(string name) { return GameObject.Find(name); }

		// Where a camera that sees the object's layer shows its position (its collider's centre): of the
		// cameras that show it on screen, the one drawn last; else the first that sees the layer.
		public static Vector2 ScreenPointOf(GameObject go)
		{
			Vector3 p = go.collider != null ? go.collider.bounds.center : go.transform.position;
			Vector3? first = null, best = null;
			float depth = float.NegativeInfinity;
			foreach (Camera cam in Object.FindObjectsOfType(typeof(Camera)))
				if (cam.enabled && (cam.cullingMask & (1 << go.layer)) != 0)
				{
					Vector3 s = cam.WorldToScreenPoint(p);
					first = first ?? s;
					if (s.z > 0 && s.x >= 0 && s.y >= 0 && s.x <= ScreenWidth && s.y <= ScreenHeight && cam.depth > depth)
					{
						best = s;
						depth = cam.depth;
					}
				}
			if (first == null)
				throw new InvalidOperationException("no camera shows " + go.name);
			return (best ?? first).Value;
		}

		static GameObject Named(string name)
		{
			GameObject go = Find(name);
			if (go == null)
				throw new ArgumentException("no active object named " + name);
			return go;
		}

		static void Step(params Touch[] touches)
		{
			SetTouches(touches);
			Frame();
		}

		public static void Tap(string name) { Tap(Named(name)); }
		public static void Tap(GameObject go)
		{
			Vector2 p = ScreenPointOf(go);
			Step(MakeTouch(0, p, TouchPhase.Began, Vector2.zero));
			Step(MakeTouch(0, p, TouchPhase.Ended, Vector2.zero));
			Step();
		}

		// With onto, the finger then slides in 5 steps to where that object shows, and lifts there.
		public static void Hold(string name, float seconds, string onto = null)
		{
			Vector2 p = ScreenPointOf(Named(name));
			Step(MakeTouch(0, p, TouchPhase.Began, Vector2.zero));
			for (float t = FrameTime; t < seconds - 1e-4f; t += FrameTime)
				Step(MakeTouch(0, p, TouchPhase.Stationary, Vector2.zero));
			Vector2 q = onto == null ? p : ScreenPointOf(Named(onto));
			for (int i = 1; i <= 5 && onto != null; i++)
				Step(MakeTouch(0, Vector2.Lerp(p, q, i / 5f), TouchPhase.Moved, (q - p) / 5));
			Step(MakeTouch(0, q, TouchPhase.Ended, Vector2.zero));
			Step();
		}

		public static void Drag(string name, float dx, float dy)
		{
			Vector2 p = ScreenPointOf(Named(name)), d = new Vector2(dx, dy) / 10;
			Step(MakeTouch(0, p, TouchPhase.Began, Vector2.zero));
			for (int i = 1; i <= 10; i++)
				Step(MakeTouch(0, p + d * i, TouchPhase.Moved, d));
			Step(MakeTouch(0, p + d * 10, TouchPhase.Ended, Vector2.zero));
			Step();
		}

		// Two fingers 50 pixels either side of the object move apart (or together) until their
		// distance has grown by the factor.
		public static void Pinch(string name, float factor)
		{
			Vector2 p = ScreenPointOf(Named(name)), r = new Vector2(50, 0), d = r * ((factor - 1) / 10);
			Step(MakeTouch(0, p - r, TouchPhase.Began, Vector2.zero), MakeTouch(1, p + r, TouchPhase.Began, Vector2.zero));
			for (int i = 1; i <= 10; i++)
				Step(MakeTouch(0, p - r - d * i, TouchPhase.Moved, -d), MakeTouch(1, p + r + d * i, TouchPhase.Moved, d));
			Step(MakeTouch(0, p - r * factor, TouchPhase.Ended, Vector2.zero), MakeTouch(1, p + r * factor, TouchPhase.Ended, Vector2.zero));
			Step();
		}
	}
}
