// Stand-in for the Unity engine: QualitySettings (values are kept, nothing is rendered)
namespace UnityEngine {
	public sealed class QualitySettings {
		public static int vSyncCount { get; set; }
		public static int maxQueuedFrames { get; set; }
		public static int antiAliasing { get; set; }

		static QualitySettings() { Reset(); }
		internal static void Reset() {
			vSyncCount = 1; maxQueuedFrames = 2; antiAliasing = 0;
		}
	}
}
