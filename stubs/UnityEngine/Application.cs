// Stand-in for the Unity engine: Application (platform and data path set by Simulation.Reset)
using System;
using System.IO;

namespace UnityEngine {
	public sealed class Application {
		public static RuntimePlatform platform { get; internal set; }
		public static string persistentDataPath { get; internal set; }
		public static int loadedLevel { get; internal set; }
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform {
			get { return platform == RuntimePlatform.IPhonePlayer || platform == RuntimePlatform.Android || platform == RuntimePlatform.WP8Player || platform == RuntimePlatform.BB10Player || platform == RuntimePlatform.TizenPlayer; }
		}
		public static SystemLanguage systemLanguage { get; set; }
		public static int targetFrameRate { get; set; }

		// the load happens at the end of the current frame
		public static void LoadLevel(string name) {
			if (Simulation.sceneNames != null && Array.IndexOf(Simulation.sceneNames, name) < 0) {
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			Engine.pendingScene = name;
		}
		public static void LoadLevel(int index) {
			if (Simulation.sceneNames == null || index < 0 || index >= Simulation.sceneNames.Length) {
				Debug.LogError("Level (" + index + ") couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			Engine.pendingScene = Simulation.sceneNames[index];
		}

		public static void Quit() {
			if (Simulation.quitRequested) return;
			Engine.SendToAll("OnApplicationQuit", null, false);
			PlayerPrefs.Flush();
			Simulation.quitRequested = true;
		}

		/// <summary>
		/// Only logs the address, unlike Unity, which opens it in the system's browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		// writes a blank PNG of the screen size; a relative path is under the current directory
		public static void CaptureScreenshot(string filename) {
			string path = Path.GetFullPath(filename);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, new Texture2D(Screen.width, Screen.height).EncodeToPNG());
		}

		internal static void Reset(string dataPath, RuntimePlatform p) {
			platform = p;
			persistentDataPath = dataPath;
			loadedLevel = -1;
			// The language is English after every reset, whatever the machine's setting, unlike
			// Unity, which reports the device's language and does not let it be set.
			systemLanguage = SystemLanguage.English;
			targetFrameRate = -1;
		}
		static Application() { Reset(Path.Combine(Path.GetTempPath(), "simulation-data"), RuntimePlatform.WindowsPlayer); }
	}
}
