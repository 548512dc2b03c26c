// Stand-in for the Unity engine: Debug (Log to Console.Out; warnings and errors to Console.Error; all raise `logged`)
using System;

namespace UnityEngine {
	public sealed class Debug {
		// every line logged, as written ("Warning: ", "Error: " and "Exception: " prefixes included)
		public static event Action<string> logged;

		static void Write(string line, bool error) {
			if (error) Console.Error.WriteLine(line); else Console.Out.WriteLine(line);
			Action<string> h = logged;
			if (h != null) h(line);
		}
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }

		public static void Log(object message) { Write(Text(message), false); }
		public static void LogWarning(object message) { Write("Warning: " + Text(message), true); }
		public static void LogError(object message) { Write("Error: " + Text(message), true); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Write("Exception: " + exception, true); }
	}
}
