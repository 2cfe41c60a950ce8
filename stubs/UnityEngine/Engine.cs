// Stands in for the engine's player loop: lifecycle calls, coroutines, InvokeRepeating, SendMessage, Instantiate, Destroy, level loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal sealed class Invocation
		{
			internal MonoBehaviour owner;
			internal string name;
			internal float due, rate;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();     // the scene, in creation order
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		/// <summary>
		/// Each level is a C# builder action stored under its name, which Load runs in place of
		/// reading a scene file as Unity does.
		/// </summary>
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		internal static int assetDepth;     // inside a prefab builder: objects made are an asset
		internal static bool loading;       // inside a scene builder: Awake waits until it returns
		internal static string nextLevel;
		internal static AsyncOperation nextOp;

		internal static void Clear()
		{
			objects.ForEach(g => g.dead = true);
			components.ForEach(c => c.dead = true);
			objects.Clear();
			components.Clear();
			doomed.Clear();
			routines.Clear();
			invokes.Clear();
			nextLevel = null;
			nextOp = null;
			loading = false;
			assetDepth = 0;
		}

		internal static void Frame()
		{
			Time.frameCount++;
			// The frame length is the fixed StandIn.FrameTime scaled by timeScale, not the
			// measured length of the last frame as in Unity; with timeScale 0.5 every frame
			// advances Time.time by half of FrameTime.
			Time.deltaTime = StandIn.FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.Next();
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour b && b.awoken && !b.started && Running(b))
				{
					b.started = true;
					Send(b, "Start", null, false);
				}
			Each("Update");
			foreach (Coroutine r in routines.ToArray())
				if (Ready(r))
					Step(r);
			foreach (Invocation i in invokes.ToArray())
				while (invokes.Contains(i) && Time.time >= i.due)
				{
					i.due += i.rate;
					Send(i.owner, i.name, null, false);
				}
			Each("LateUpdate");
			foreach (Component c in components.ToArray())
				if (!c.dead && c.gameObject.isActive && (!(c is Behaviour b) || b.enabled))
					c.EngineFrame(Time.deltaTime);
			while (doomed.Count > 0)
			{
				Object o = doomed[0];
				doomed.RemoveAt(0);
				Kill(o);
			}
			if (nextLevel != null)
			{
				string level = nextLevel;
				AsyncOperation op = nextOp;
				nextLevel = null;
				nextOp = null;
				Load(level);
				// An asynchronous load is the same synchronous Load here and is done in the frame
				// it was due, while Unity loads in the background over later frames.
				if (op != null)
					op.isDone = true;
			}
		}

		static bool Running(Behaviour b) { return !b.dead && b.enabled && b.gameObject.isActive; }

		static void Each(string method)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour b && b.started && Running(b))
					Send(b, method, null, false);
		}

		// A component comes alive: Awake once its object is active (not in an asset, not while a scene
		// builder runs), then OnEnable when enabled.
		internal static void Live(Component c)
		{
			GameObject go = c.gameObject;
			if (c.dead || go.asset || !go.isActive || loading)
				return;
			if (!c.awoken)
			{
				c.awoken = true;
				if (c is MonoBehaviour m)
					Send(m, "Awake", null, false);
			}
			if (c is Behaviour b && !b.onEnabled && b.enabled && go.isActive && !b.dead)
			{
				b.onEnabled = true;
				if (b is MonoBehaviour m)
					Send(m, "OnEnable", null, false);
			}
		}

		// OnDisable; a deactivated or destroyed object also stops its coroutines.
		internal static void Sleep(Component c, bool stopRoutines)
		{
			if (c.onEnabled)
			{
				c.onEnabled = false;
				if (c is MonoBehaviour m)
					Send(m, "OnDisable", null, false);
			}
			if (stopRoutines)
				StopRoutines(r => r.owner == c);
		}

		internal static MethodInfo Find(Type type, string name, bool withArg)
		{
			MethodInfo m;
			if (methods.TryGetValue((type, name, withArg), out m))
				return m;
			for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (x.Name == name && x.GetParameters().Length <= 1 && (m == null || x.GetParameters().Length == (withArg ? 1 : 0)))
						m = x;
			return methods[(type, name, withArg)] = m;
		}

		internal static object[] Args(MethodInfo m, object arg)
		{
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 0)
				return null;
			Type t = ps[0].ParameterType;
			return new object[] { arg ?? (t.IsValueType ? Activator.CreateInstance(t) : null) };
		}

		// Calls a method by name at any visibility, with the argument or none; a coroutine method runs as
		// a coroutine. An exception is logged and the loop goes on, as the engine does.
		internal static bool Send(MonoBehaviour b, string name, object arg, bool withArg)
		{
			MethodInfo m = Find(b.GetType(), name, withArg);
			if (m == null)
				return false;
			try
			{
				if (m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, Args(m, arg), null) is IEnumerator e)
					StartRoutine(b, e, null);
			}
			catch (Exception e)
			{
				Report(e);
			}
			return true;
		}

		static void Report(Exception e)
		{
			string at = e.StackTrace == null ? "" : " " + e.StackTrace.Split('\n')[0].Trim();
			StandIn.Record("exception: " + e.GetType().Name + ": " + e.Message + at);
		}

		internal static void Message(GameObject go, string name, object arg, SendMessageOptions options, bool upwards)
		{
			bool found = false;
			for (Transform t = go.transform; t != null; t = upwards ? t.parent : null)
				if (t.gameObject.isActive)
					foreach (Component c in t.gameObject.components.ToArray())
						if (c is MonoBehaviour b && Send(b, name, arg, arg != null))
							found = true;
			if (!found && options == SendMessageOptions.RequireReceiver)
				StandIn.Record("error: SendMessage " + name + " has no receiver!");
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine r = new Coroutine { owner = owner, routine = routine, name = name };
			routines.Add(r);
			Step(r);
			return r;
		}

		static bool Ready(Coroutine r)
		{
			object w = r.wait;
			if (r.done || r.frame >= Time.frameCount)
				return false;
			if (w is WaitForSeconds)
				return Time.time >= r.until;
			if (w is Coroutine c)
				return c.done;
			if (w is WWW www)
				return www.isDone;
			return !(w is AsyncOperation op) || op.isDone;
		}

		static void Step(Coroutine r)
		{
			bool more;
			try
			{
				more = r.routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				more = false;
			}
			r.frame = Time.frameCount;
			if (!more)
			{
				r.done = true;
				routines.Remove(r);
				return;
			}
			r.wait = r.routine.Current;
			if (r.wait is WaitForSeconds w)
				r.until = Time.time + w.seconds;
		}

		internal static void StopRoutines(Predicate<Coroutine> which)
		{
			foreach (Coroutine r in routines)
				if (which(r))
					r.done = true;
			routines.RemoveAll(which);
		}

		// Destroy's work at the end of the frame: OnDisable, OnDestroy, children with their parent.
		static void Kill(Object o)
		{
			if (o.dead)
				return;
			if (o is GameObject go)
			{
				foreach (Component c in go.components.ToArray())
					Kill(c);
				foreach (Transform t in go.transform.children.ToArray())
					Kill(t.gameObject);
				go.transform.Reparent(null);
				go.dead = go.transform.dead = true;
				objects.Remove(go);
				components.Remove(go.transform);
			}
			else if (o is Component c)
			{
				if (c is Transform)
					return;
				Sleep(c, true);
				if (c.awoken && c is MonoBehaviour m)
					Send(m, "OnDestroy", null, false);
				c.dead = true;
				c.gameObject.components.Remove(c);
				components.Remove(c);
				invokes.RemoveAll(i => i.owner == c);
			}
			else
				o.dead = true;
		}

		// A live copy of the hierarchy: fields copied, references into the hierarchy pointed at the copies.
		internal static GameObject Instantiate(GameObject original, Vector3? position, Quaternion? rotation)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> made = new List<Component>();
			GameObject copy = Clone(original, null, map, made);
			copy.name = original.name + "(Clone)";
			foreach (Component d in made)
			{
				Component s = (Component)map[d];
				for (Type t = s.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(s);
						// As the engine's copy, a script's copy keeps its own dictionaries, array lists and
						// delegates (not serialized); the stand-in's types copy theirs in AfterCopy.
						if (t.Assembly == typeof(Engine).Assembly || !(v is Delegate || v is IEnumerable && !(v is string || v is Array || IsList(v))))
							f.SetValue(d, Remap(v, map));
					}
			}
			made.ForEach(d => d.AfterCopy());
			if (position.HasValue)
			{
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation.Value;
			}
			made.ForEach(Live);
			return copy;
		}

		static GameObject Clone(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> made)
		{
			GameObject go = new GameObject(src.name) { tag = src.tag, layer = src.layer, isActive = src.isActive };
			Transform s = src.transform, t = go.transform;
			map[src] = go;
			map[s] = t;
			t.Reparent(parent);
			t.localPosition = s.localPosition;
			t.localRotation = s.localRotation;
			t.localScale = s.localScale;
			foreach (Component c in src.components)
				if (c != s)
				{
					Component d = go.Attach(c.GetType());
					map[c] = d;
					map[d] = c;
					made.Add(d);
				}
			foreach (Transform child in s.children)
				Clone(child.gameObject, t, map, made);
			return go;
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			object copy;
			if (v is Object && map.TryGetValue(v, out copy))
				return copy;
			if (v is Array a && a.Rank == 1)
			{
				if (a.GetType().GetElementType().IsValueType)
					return a.Clone();
				Array b = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++)
					b.SetValue(Remap(a.GetValue(i), map), i);
				return b;
			}
			if (IsList(v))
			{
				IList b = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in (IList)v)
					b.Add(Remap(x, map));
				return b;
			}
			return v;
		}

		static bool IsList(object v) { return v != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>); }

		internal static void Load(string level)
		{
			Action build;
			if (!scenes.TryGetValue(level, out build))
			{
				StandIn.Record("error: Level '" + level + "' couldn't be loaded");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.dead && !go.transform.root.gameObject.keep)
					Kill(go);
			StandIn.Record("level: " + level);
			loading = true;
			try
			{
				build();
			}
			finally
			{
				loading = false;
			}
			foreach (Component c in components.ToArray())
				Live(c);
		}
	}
}
