// Stand-in for Unity's engine (UnityEngine): audio keeps its playing state and time; no sound is made.
namespace UnityEngine
{
	public enum AudioRolloffMode
	{
		Logarithmic,
		Linear,
		Custom
	}

	public class AudioClip : Object
	{
		int samples;
		int frequency;

		public float length
		{
			get { return frequency > 0 ? (float)samples / frequency : 0f; }
		}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
		}
	}

	public class AudioSource : Behaviour, IPlayback
	{
		public AudioClip clip;
		float level = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;
		public float time;
		bool playing;

		// As Unity's, the volume stays between 0 and 1
		public float volume
		{
			get { return level; }
			set { level = Mathf.Clamp01(value); }
		}

		public bool isPlaying
		{
			get { return playing; }
		}

		public void Play()
		{
			if (clip == null || !gameObject.activeInHierarchy)
			{
				return;
			}
			if (time >= clip.length)
			{
				time = 0f;
			}
			playing = true;
		}

		public void Stop()
		{
			playing = false;
			time = 0f;
		}

		void OnEnable()
		{
			if (playOnAwake && !playing)
			{
				Play();
			}
		}

		void OnDisable()
		{
			playing = false;
		}

		void IPlayback.Advance()
		{
			if (!playing)
			{
				return;
			}
			// Time grows by the unscaled frame step times the size of the pitch. In Unity a
			// negative pitch plays the clip backward, not forward.
			time += Time.unscaledDeltaTime * Mathf.Abs(pitch);
			if (time >= clip.length)
			{
				if (loop && clip.length > 0f)
				{
					time %= clip.length;
				}
				else
				{
					Stop();
				}
			}
		}
	}
}
