// Stand-in for the Unity engine: Input (fed by the host; Down/Up are true in the first frame after the change)
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class Input {
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> pendingDown = new HashSet<KeyCode>(), pendingUp = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static Touch[] touchList = new Touch[0];
		static string[] joystickNames = new string[0];
		static bool axesReset;
		static string pendingString = "", frameString = "";

		public static Vector3 mousePosition { get; private set; }
		public static string inputString { get { return frameString; } }

		// ---- fed by the host

		public static void SetKey(KeyCode key, bool isDown) {
			if (isDown) {
				if (held.Add(key)) pendingDown.Add(key);
				if (key >= KeyCode.Space && key <= KeyCode.Z && key != KeyCode.Delete) pendingString += (char)(int)key;
				else if (key == KeyCode.Return || key == KeyCode.KeypadEnter) pendingString += "\n";
				else if (key == KeyCode.Backspace) pendingString += "\b";
			} else if (held.Remove(key)) pendingUp.Add(key);
		}
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetMousePosition(Vector3 p) { mousePosition = p; }
		public static void SetMouseButton(int button, bool isDown) { SetKey(KeyCode.Mouse0 + button, isDown); }
		public static void SetTouches(params Touch[] touches) { touchList = touches; }
		public static void SetJoystickNames(params string[] names) { joystickNames = names; }

		internal static void BeginFrame() {
			down = new HashSet<KeyCode>(pendingDown);
			up = new HashSet<KeyCode>(pendingUp);
			pendingDown.Clear();
			pendingUp.Clear();
			frameString = pendingString;
			pendingString = "";
			axesReset = false;
		}

		internal static void Reset() {
			held.Clear(); pendingDown.Clear(); pendingUp.Clear(); down.Clear(); up.Clear();
			axes.Clear();
			touchList = new Touch[0];
			joystickNames = new string[0];
			mousePosition = Vector3.zero;
			axesReset = false;
			pendingString = frameString = "";
		}

		// ---- read by the game

		public static bool GetKey(KeyCode key) { return !axesReset && held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return !axesReset && down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !axesReset && up.Contains(key); }
		public static bool GetKeyDown(string name) { return GetKeyDown(KeyFromName(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(KeyFromName(name)); }

		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		// a fed value wins; otherwise the default input manager keys (arrows / WASD) drive Horizontal and Vertical
		public static float GetAxisRaw(string axisName) {
			if (axesReset) return 0f;
			float v;
			if (axes.TryGetValue(axisName, out v) && v != 0f) return v;
			if (axisName == "Horizontal") return Pair(KeyCode.RightArrow, KeyCode.D) - Pair(KeyCode.LeftArrow, KeyCode.A);
			if (axisName == "Vertical") return Pair(KeyCode.UpArrow, KeyCode.W) - Pair(KeyCode.DownArrow, KeyCode.S);
			return 0f;
		}
		static float Pair(KeyCode a, KeyCode b) { return held.Contains(a) || held.Contains(b) ? 1f : 0f; }

		public static void ResetInputAxes() { axesReset = true; axes.Clear(); }

		public static int touchCount { get { return touchList.Length; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		public static string[] GetJoystickNames() { return (string[])joystickNames.Clone(); }

		// Unity's key names; the game asks for single letters only ("k", "a", "s")
		internal static KeyCode KeyFromName(string name) {
			// Any other name, such as "space", throws here, though Unity accepts it.
			if (name != null && name.Length == 1 && name[0] >= 'a' && name[0] <= 'z') return KeyCode.A + (name[0] - 'a');
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}
	}

	public struct Touch {
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}
}
