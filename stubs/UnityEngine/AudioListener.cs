// Stand-in for the Unity engine: AudioListener (global volume and pause)
namespace UnityEngine {
	public sealed class AudioListener : Behaviour {
		public static float volume = 1f;
	}
}
