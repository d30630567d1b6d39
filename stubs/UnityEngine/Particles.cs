// Stand-in for Unity's ParticleSystem (with MainModule, MinMaxCurve, MinMaxGradient) and
// ParticleSystemRenderer, Renderer, Material: nothing is drawn; the system keeps its settings and
// reports playing for its duration on game time.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		[SerializeField] float mainDuration = 5f;
		[SerializeField] MinMaxCurve mainStartSpeed = new MinMaxCurve(5f);
		[SerializeField] MinMaxGradient mainStartColor = Color.white;

		bool playing;
		float startedAt;

		public MainModule main => new MainModule(this);

		public bool isPlaying
		{
			get
			{
				if (playing && Time.time - startedAt >= mainDuration) playing = false;
				return playing;
			}
		}

		/// <summary>Seconds since Play while playing.</summary>
		public float time => isPlaying ? Time.time - startedAt : 0f;

		public void Play()
		{
			playing = true;
			startedAt = Time.time;
		}

		/// <summary>Emits that many particles at once: nothing to draw, so nothing changes.</summary>
		public void Emit(int count) { }

		/// <summary>The system's main settings; like Unity's, a copy that writes through to its system.</summary>
		public struct MainModule
		{
			readonly ParticleSystem system;
			internal MainModule(ParticleSystem system) { this.system = system; }

			public float duration => system.mainDuration;
			public MinMaxCurve startSpeed
			{
				get { return system.mainStartSpeed; }
				set { system.mainStartSpeed = value; }
			}
			public MinMaxGradient startColor
			{
				get { return system.mainStartColor; }
				set { system.mainStartColor = value; }
			}
		}

		public struct MinMaxCurve
		{
			public float constant;
			public MinMaxCurve(float constant) { this.constant = constant; }
		}

		public struct MinMaxGradient
		{
			public Color color;
			public MinMaxGradient(Color color) { this.color = color; }
			public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
		}
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class ParticleSystemRenderer : Renderer { }

	public class Material : Object
	{
		/// <summary>Draw order of the material (the game's SetRenderQueue sets it).</summary>
		public int renderQueue = 2000;
	}
}
