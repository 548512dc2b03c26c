// Stand-in for the Unity engine: TouchScreenKeyboard (the game only asks whether one is shown; none is opened here)
namespace UnityEngine {
	public sealed class TouchScreenKeyboard {
		public static bool visible;
	}
}
