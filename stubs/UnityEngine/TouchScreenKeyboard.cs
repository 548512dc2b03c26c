// Stand-in for the Unity engine: TouchScreenKeyboard (an on-screen keyboard the host can type into)
namespace UnityEngine {
	public sealed class TouchScreenKeyboard {
		static TouchScreenKeyboard current;

		public string text;
		public bool active;
		public bool done;
		public bool wasCanceled;

		public static bool visible { get { return current != null && current.active && !current.done; } }
		public static Rect area { get { return visible ? new Rect(0f, 0f, Screen.width, Screen.height * 0.4f) : new Rect(); } }

		public static TouchScreenKeyboard Open(string text) { return Open(text, TouchScreenKeyboardType.Default, true, false, false, false, ""); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType) { return Open(text, keyboardType, true, false, false, false, ""); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection) { return Open(text, keyboardType, autocorrection, false, false, false, ""); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline) { return Open(text, keyboardType, autocorrection, multiline, false, false, ""); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure) { return Open(text, keyboardType, autocorrection, multiline, secure, false, ""); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert) { return Open(text, keyboardType, autocorrection, multiline, secure, alert, ""); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) {
			current = new TouchScreenKeyboard { text = text ?? "", active = true };
			return current;
		}

		// not in Unity: the host's typing ends the open keyboard
		public static void Submit(string typed) {
			if (current == null) return;
			current.text = typed;
			current.done = true;
			current.active = false;
		}

		internal static void Reset() { current = null; }
	}
}
