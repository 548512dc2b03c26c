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
		public static void SetTouches(params Touch[] touches) { touchList = touches ?? new Touch[0]; }
		public static void SetJoystickNames(params string[] names) { joystickNames = names ?? new string[0]; }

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
		public static bool GetKey(string name) { return GetKey(KeyFromName(name)); }
		public static bool GetKeyDown(string name) { return GetKeyDown(KeyFromName(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(KeyFromName(name)); }

		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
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
		public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }

		public static void ResetInputAxes() { axesReset = true; axes.Clear(); }

		public static int touchCount { get { return touchList.Length; } }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		public static string[] GetJoystickNames() { return (string[])joystickNames.Clone(); }

		// Unity's key names: "a", "1", "escape", "return", "space", "left", "right shift", "joystick button 0", "[1]"...
		internal static KeyCode KeyFromName(string name) {
			KeyCode k;
			if (name != null && names.TryGetValue(name.ToLowerInvariant(), out k)) return k;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}
		static readonly Dictionary<string, KeyCode> names = BuildNames();
		static Dictionary<string, KeyCode> BuildNames() {
			Dictionary<string, KeyCode> d = new Dictionary<string, KeyCode>();
			for (char c = 'a'; c <= 'z'; c++) d[c.ToString()] = KeyCode.A + (c - 'a');
			for (int i = 0; i <= 9; i++) { d[i.ToString()] = KeyCode.Alpha0 + i; d["[" + i + "]"] = KeyCode.Keypad0 + i; }
			for (int i = 1; i <= 15; i++) d["f" + i] = KeyCode.F1 + (i - 1);
			for (int i = 0; i < 20; i++) {
				d["joystick button " + i] = KeyCode.JoystickButton0 + i;
				for (int j = 1; j <= 4; j++) d["joystick " + j + " button " + i] = KeyCode.Joystick1Button0 + (j - 1) * 20 + i;
			}
			for (int i = 0; i < 7; i++) d["mouse " + i] = KeyCode.Mouse0 + i;
			string[] pairs = {
				"escape", "Escape", "return", "Return", "enter", "KeypadEnter", "space", "Space", "tab", "Tab", "backspace", "Backspace",
				"delete", "Delete", "left", "LeftArrow", "right", "RightArrow", "up", "UpArrow", "down", "DownArrow",
				"left shift", "LeftShift", "right shift", "RightShift", "left ctrl", "LeftControl", "right ctrl", "RightControl",
				"left alt", "LeftAlt", "right alt", "RightAlt", "left cmd", "LeftCommand", "right cmd", "RightCommand",
				"insert", "Insert", "home", "Home", "end", "End", "page up", "PageUp", "page down", "PageDown", "pause", "Pause",
				"clear", "Clear", "caps lock", "CapsLock", "numlock", "Numlock", "scroll lock", "ScrollLock",
				"-", "Minus", "=", "Equals", "[", "LeftBracket", "]", "RightBracket", ";", "Semicolon", "'", "Quote",
				",", "Comma", ".", "Period", "/", "Slash", "\\", "Backslash", "`", "BackQuote",
				"[.]", "KeypadPeriod", "[/]", "KeypadDivide", "[*]", "KeypadMultiply", "[-]", "KeypadMinus", "[+]", "KeypadPlus", "equals", "KeypadEquals"
			};
			for (int i = 0; i < pairs.Length; i += 2) d[pairs[i]] = (KeyCode)Enum.Parse(typeof(KeyCode), pairs[i + 1]);
			return d;
		}
	}


	public struct Touch {
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}
}
