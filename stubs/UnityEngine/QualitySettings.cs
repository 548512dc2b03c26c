// Stand-in for the Unity engine: QualitySettings (values are kept, nothing is rendered)
namespace UnityEngine {
	public sealed class QualitySettings {
		static int level;
		public static string[] names { get { return new string[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }
		public static int vSyncCount { get; set; }
		public static int maxQueuedFrames { get; set; }
		public static int antiAliasing { get; set; }
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; }

		static QualitySettings() { Reset(); }
		internal static void Reset() {
			level = 5; vSyncCount = 1; maxQueuedFrames = 2; antiAliasing = 0;
		}
	}
}
