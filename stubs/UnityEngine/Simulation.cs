// Stand-in for the Unity engine: the frame loop the host drives (scene loads, frames, reset)
using System;
using System.IO;

namespace UnityEngine {
	public static class Simulation {
		public static float frameStep = 1f / 60f;        // simulated seconds per frame
		public static string[] sceneNames;              // index = build index (Application.LoadLevel(int))
		public static Action<string> buildScene;        // creates the objects of the named scene
		public static Action<string> sceneLoaded;       // after a scene is loaded
		public static bool quitRequested;               // set by Application.Quit

		// Destroys everything (also DontDestroyOnLoad objects) and clears time, input, coroutines, invokes,
		// the PlayerPrefs cache, loaded resources; sets persistentDataPath and platform. Random is reseeded with 0.
		public static void Reset(string dataPath, RuntimePlatform platform) {
			Engine.Reset();
			Physics.Reset();
			Time.Reset();
			Input.Reset();
			WWW.Reset();
			PlayerPrefs.Reset();
			Resources.Reset();
			Screen.Reset();
			QualitySettings.Reset();
			Application.Reset(dataPath, platform);
			Random.seed = 0;
			quitRequested = false;
			if (!string.IsNullOrEmpty(dataPath)) Directory.CreateDirectory(dataPath);
		}

		// Destroys the objects not kept by DontDestroyOnLoad, builds the scene (Awake / OnEnable after the
		// builder returns), then calls sceneLoaded. Application.LoadLevel asks for it
		// at the end of the current frame instead.
		public static void LoadScene(string name) { Engine.LoadScene(name); }

		// One frame: time, input edges, finished WWW requests, audio, Start, FixedUpdate, trigger/collision
		// messages, Update, Invoke, coroutines, LateUpdate, destroy queue, pending scene load.
		public static void Step() { Engine.Step(); }

		// Steps until that much unscaled simulated time has passed, or until Application.Quit
		public static void Run(float seconds) {
			int frames = (int)Math.Ceiling(seconds / frameStep - 1e-4);
			for (int i = 0; i < frames && !quitRequested; i++) Step();
		}

		// Sends OnApplicationPause(paused) to every script (as when the app goes to the background)
		public static void ApplicationPause(bool paused) { Engine.SendToAll("OnApplicationPause", paused, true); }

		// Every live GameObject, inactive ones too
		public static GameObject[] AllGameObjects() {
			return new System.Collections.Generic.List<GameObject>(Engine.LiveGameObjects()).ToArray();
		}
	}
}
