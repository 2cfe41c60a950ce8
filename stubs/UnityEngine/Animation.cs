// Stand-in for Unity's legacy Animation: any clip name answers with a placeholder state of a default length that the frame clock advances.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	public class AnimationClip : Object
	{
		public float length = 1;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public bool enabled;
		public float speed = 1;
		public float time;
		public WrapMode wrapMode;

		public float length { get { return clip.length; } }
		public float normalizedTime { get { return time / length; } set { time = value * length; } }

		internal AnimationState Copy () { return (AnimationState)MemberwiseClone(); }
	}

	public class Animation : Behaviour, IEnumerable
	{
		AnimationClip defaultClip;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationClip clip
		{
			get { return defaultClip ?? (defaultClip = new AnimationClip { name = "default" }); }
			set { defaultClip = value; }
		}

		public AnimationState this [string name]
		{
			get
			{
				AnimationState state;
				if (!states.TryGetValue(name, out state))
					states[name] = state = new AnimationState { name = name, clip = name == clip.name ? clip : new AnimationClip { name = name } };
				return state;
			}
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in states.Values)
					if (s.enabled)
						return true;
				return false;
			}
		}

		public bool IsPlaying (string name)
		{
			AnimationState state;
			return states.TryGetValue(name, out state) && state.enabled;
		}

		public bool Play () { return Play(clip.name); }

		// Stops the others; the state goes on from its time (Stop and the end of a clip rewind it).
		public bool Play (string name)
		{
			AnimationState state = this[name];
			foreach (AnimationState s in states.Values)
				if (s != state && s.enabled)
					Stop(s);
			state.enabled = true;
			return true;
		}

		public void Stop ()
		{
			foreach (AnimationState s in states.Values)
				Stop(s);
		}

		static void Stop (AnimationState state)
		{
			state.enabled = false;
			state.time = 0;
		}

		public IEnumerator GetEnumerator ()
		{
			_ = this[clip.name];
			return new List<AnimationState>(states.Values).GetEnumerator();
		}

		// Once (the default) stops and rewinds at the end (at the start when played backwards); the other modes keep playing.
		internal override void EngineFrame (float deltaTime)
		{
			foreach (AnimationState s in states.Values)
			{
				if (!s.enabled)
					continue;
				s.time += deltaTime * s.speed;
				if ((s.wrapMode == WrapMode.Default || s.wrapMode == WrapMode.Once) && (s.speed < 0 ? s.time <= 0 : s.time >= s.length))
					Stop(s);
			}
		}

		internal override void AfterCopy ()
		{
			Dictionary<string, AnimationState> copies = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> p in states)
				copies[p.Key] = p.Value.Copy();
			states = copies;
		}
	}
}
