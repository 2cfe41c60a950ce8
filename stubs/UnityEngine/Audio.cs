// Stand-in for Unity's sound: sources keep what they play for the clip's length and record it as "audio: NAME"; nothing sounds.
namespace UnityEngine
{
	// A blank placeholder of the name asked.
	public class AudioClip : Object
	{
		public float length = 1;
	}

	public class AudioListener : Behaviour {}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		float time;
		bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play ()
		{
			if (clip == null)
				return;
			playing = true;
			time = 0;
			StandIn.Record("audio: " + clip.name);
		}

		public void Stop ()
		{
			playing = false;
			time = 0;
		}

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position)
		{
			StandIn.Record("audio: " + clip.name);
		}

		// Sound runs on the real clock, whatever Time.timeScale is.
		internal override void EngineFrame (float deltaTime)
		{
			if (!playing)
				return;
			if (clip == null)
				Stop();
			else if ((time += StandIn.FrameTime) >= clip.length)
			{
				if (loop)
					time -= clip.length;
				else
					Stop();
			}
		}
	}
}
