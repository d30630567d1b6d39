// Stand-in for DarkTonic's MasterAudio: no sound is played; the mixer's mute state is kept.
namespace DarkTonic.MasterAudio
{
	public class MasterAudio
	{
		public static bool MixerMuted { get; set; }

		public static void PlaySoundAndForget(string sType, float volumePercentage = 1f, float? pitch = null) { }
		public static void StopAllOfSound(string sType) { }
		public static void FadeOutAllOfSound(string sType, float fadeTime) { }
	}
}
