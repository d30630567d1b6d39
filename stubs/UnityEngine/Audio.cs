// Stand-in for Unity's AudioSource and AudioClip: no sound; a source keeps its clip, volume and loop,
// and its play position runs on game time while it plays.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		[SerializeField] float clipLength;

		public AudioClip() { }
		/// <summary>Stand-in only: a clip of the given name and length in seconds.</summary>
		public AudioClip(string name, float lengthSeconds)
		{
			this.name = name;
			clipLength = lengthSeconds;
		}

		public float length => clipLength;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		[SerializeField] float sourceVolume = 1f;
		public bool loop;

		bool playing;
		float startPosition;	// position when play last (re)started
		float startedAt;		// Time.time then

		public float volume
		{
			get { return sourceVolume; }
			set { sourceVolume = Mathf.Clamp(value, 0f, 1f); }
		}

		public bool isPlaying
		{
			get
			{
				if (playing && !loop && clip != null && Elapsed() >= clip.length) playing = false;
				return playing;
			}
		}

		/// <summary>Play position in seconds; wraps when looping, ends at the clip's length otherwise.</summary>
		public float time
		{
			get
			{
				float t = playing ? Elapsed() : startPosition;
				if (clip == null || clip.length <= 0f) return 0f;
				if (loop) return Mathf.Repeat(t, clip.length);
				return Mathf.Min(t, clip.length);
			}
			set
			{
				startPosition = Mathf.Max(0f, value);
				startedAt = Time.time;
			}
		}

		float Elapsed() => startPosition + (Time.time - startedAt);

		public void Play()
		{
			if (clip == null) return;
			if (!playing && !loop && clip.length > 0f && startPosition >= clip.length) startPosition = 0f;
			startedAt = Time.time;
			playing = true;
		}

		public void Pause()
		{
			if (!playing) return;
			startPosition = time;
			playing = false;
		}
	}
}
