// Stand-in for the Unity engine: Screen (1280x720 unless the host sets it)
namespace UnityEngine {
	public sealed class Screen {
		public static int width { get; set; }
		public static int height { get; set; }
		public static bool fullScreen { get; set; }
		public static bool showCursor { get; set; }

		static Screen() { Reset(); }
		internal static void Reset() {
			width = 1280; height = 720; fullScreen = true; showCursor = true;
		}
	}
}
