using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Does the engine's part: builds the scenes the game loads, runs frames at a fixed step and feeds
/// them the input of a script. Output goes to the console.
/// </summary>
public partial class Host {

	public static readonly string[] themes = { "electronic", "laserdance", "synthrock", "minimal" };
	// Build order: splash, menu, then the run scenes, so index 1 is the menu.
	public static readonly string[] sceneList = MakeSceneList();

	public HostOptions options;
	// Base URL of the high-score server stand-in ("http://127.0.0.1:PORT/").
	public string scoreServerUrl;
	// The scene loaded last, and whether the scene being built is the first one.
	public string sceneName;
	public bool firstScene = true;
	public string buildingScene;
	// Simulated seconds after which script lines stop running.
	public float timeLimit = float.MaxValue;

	// The high-score server stand-in the scenes talk to (a test may stop it to see the error path).
	public HighScoreServer server;
	static readonly CultureInfo inv = CultureInfo.InvariantCulture;

	static string[] MakeSceneList() {
		List<string> l = new List<string> { "splash", "menu" };
		foreach (string t in themes) {
			l.Add(t + "_endless");
			l.Add(t + "_story");
		}
		return l.ToArray();
	}

	public Host(HostOptions o) {
		options = o;
		string data = Path.GetFullPath(o.dataDir);
		Directory.CreateDirectory(data);
		Simulation.Reset(data, o.platform);
		// The project's layer names: the UI layer is the one the run's NGUI camera is looked up by.
		LayerMask.SetLayerName(SceneKit.uiLayer, "2D GUI");
		Steamworks.shouldUseSteam = false;
		server = HighScoreServer.Start();
		scoreServerUrl = server.url;
		Simulation.sceneNames = sceneList;
		Simulation.buildScene = Build;
		Simulation.sceneLoaded = Loaded;
	}

	public bool isDesktop {
		get {
			string p = options.platform.ToString();
			return p.StartsWith("Windows") || p.StartsWith("OSX") || p.StartsWith("Linux");
		}
	}

	/// <summary>
	/// True once the game quit or the time limit passed: no more script lines run.
	/// </summary>
	public bool ended {
		get { return Simulation.quitRequested || Time.realtimeSinceStartup >= timeLimit; }
	}

	/// <summary>
	/// Loads the first scene (one of sceneList), unless it is a run on a theme that the save data
	/// does not hold open (false): the menu's Try and Buy are the only ways into those.
	/// </summary>
	public bool Start(string scene) {
		if (Array.IndexOf(sceneList, scene) < 0) {
			throw new ArgumentException("unknown scene " + scene);
		}
		if (scene.Contains("_")) {
			options.theme = scene.Substring(0, scene.IndexOf('_'));
		}
		// The save data is read before anything of the scene is made; loading the scene sweeps it away.
		if (options.theme != null && !new GameObject("LevelsData").AddComponent<levelsDataManager>().isThemeUnlocked(options.theme)) {
			return false;
		}
		Simulation.LoadScene(scene);
		return true;
	}

	void Build(string scene) {
		buildingScene = scene;
		Scenes.Build(this, scene);
	}

	void Loaded(string scene) {
		sceneName = scene;
		firstScene = false;
		Console.WriteLine("scene: " + scene);
	}

	/// <summary>
	/// The first scene's choices come from the options, as if the menu had made them.
	/// </summary>
	public void ApplyOptions(CrossLevelVariables clv) {
		if (options.theme != null) {
			clv.theme = options.theme;
		}
		if (buildingScene.Contains("_")) {
			clv.mode = buildingScene.EndsWith("_story") ? CrossLevelVariables.gameMode.story : CrossLevelVariables.gameMode.endless;
		}
		if (options.difficulty != null) {
			clv.difficulty = (DifficultyManager.DifficultyLevel)Enum.Parse(typeof(DifficultyManager.DifficultyLevel), options.difficulty, true);
		}
		if (options.level >= 0) {
			clv.storyLevelNumber = options.level;
		}
		if (options.build != null) {
			clv.buildType = (CrossLevelVariables.specialBuildType)Enum.Parse(typeof(CrossLevelVariables.specialBuildType), options.build, true);
		}
	}

	/// <summary>
	/// Closes the game as the window's close button does (OnApplicationQuit, preferences written),
	/// then stops the high-score server.
	/// </summary>
	public void Stop() {
		Application.Quit();
		if (server != null) {
			server.Stop();
			server = null;
		}
	}

	public void RunScript(IEnumerable<string> lines) {
		foreach (string line in lines) {
			if (ended) {
				break;
			}
			Exec(line);
		}
		if (Simulation.quitRequested) {
			Console.WriteLine("quit");
		}
	}

	/// <summary>
	/// Runs one script line: wait, key, hold, axis, touch, joystick, click, select, set, show, prefs, status.
	/// </summary>
	public void Exec(string line) {
		string l = line.Trim();
		if (l.Length == 0 || l.StartsWith("#")) {
			return;
		}
		string[] w = l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		string arg = w.Length > 1 ? l.Substring(w[0].Length).Trim() : null;
		switch (w[0].ToLowerInvariant()) {
		case "wait":
			Run(F(w[1]));
			break;
		case "key":
			Keys(w[1], true);
			Step();
			Keys(w[1], false);
			Step();
			break;
		case "hold":
			Keys(w[1], true);
			Run(F(w[2]));
			Keys(w[1], false);
			Step();
			break;
		case "axis":
			Input.SetAxis(w[1], F(w[2]));
			Run(F(w[3]));
			Input.SetAxis(w[1], 0);
			Step();
			break;
		case "touch":
			TouchAt(F(w[1]), F(w[2]), F(w[3]));
			break;
		case "joystick":
			Input.SetJoystickNames(arg);
			break;
		case "click":
			Click(arg);
			break;
		case "select":
			UICamera.selectedObject = Find(arg, true);
			Step();
			break;
		case "set":
			Set(w[1], l.Substring(l.IndexOf(w[1]) + w[1].Length).Trim());
			Step();
			break;
		case "show":
			Show(arg);
			break;
		case "prefs":
			Prefs();
			break;
		case "status":
			Status();
			break;
		default:
			throw new ArgumentException("unknown script line: " + line);
		}
	}

	void Step() {
		if (!ended) {
			Simulation.Step();
		}
	}

	void Run(float seconds) {
		float left = timeLimit - Time.realtimeSinceStartup;
		if (seconds > left) {
			seconds = left;
		}
		if (seconds > 0 && !Simulation.quitRequested) {
			Simulation.Run(seconds);
		}
	}

	static float F(string s) {
		return float.Parse(s, inv);
	}

	/// <summary>
	/// Presses or releases a key, or keys joined by '+' (e.g. LeftShift+Tab) together.
	/// </summary>
	static void Keys(string names, bool down) {
		foreach (string name in names.Split('+')) {
			Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), name, true), down);
		}
	}

	/// <summary>
	/// A finger on the screen at (x, y) for that long, then lifted; the mouse position and button
	/// follow it, as on a phone.
	/// </summary>
	void TouchAt(float x, float y, float seconds) {
		Vector2 p = new Vector2 { x = x, y = y };
		Input.SetMousePosition(new Vector3(x, y, 0));
		Input.SetMouseButton(0, true);
		Input.SetTouches(new Touch { position = p, phase = TouchPhase.Began });
		Step();
		Input.SetTouches(new Touch { position = p, phase = TouchPhase.Stationary });
		Run(seconds);
		Input.SetMouseButton(0, false);
		Input.SetTouches(new Touch { position = p, phase = TouchPhase.Ended });
		Step();
		Input.SetTouches();
	}

	/// <summary>
	/// A mouse click: button down for a frame, then up; on a named widget it is pressed, selected
	/// and clicked as the UI camera does.
	/// </summary>
	void Click(string name) {
		GameObject go = name != null ? Find(name, true) : null;
		if (name != null && go == null) {
			Console.WriteLine("click: no active object " + name);
			return;
		}
		// As with the UI camera's ray, a widget whose collider is off (a disabled button) gets nothing.
		if (go != null && go.collider != null && !go.collider.enabled) {
			Console.WriteLine("click: " + name + " is disabled");
			go = null;
		}
		Input.SetMouseButton(0, true);
		if (go != null) {
			UICamera.selectedObject = go;
			go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		}
		Step();
		Input.SetMouseButton(0, false);
		if (go != null && go) {
			go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
		Step();
	}

	/// <summary>
	/// Sets a popup's choice, a slider's or toggle's value or an input's text, as the user would.
	/// </summary>
	void Set(string name, string value) {
		GameObject go = Find(name, true);
		if (go == null) {
			Console.WriteLine("set: no active object " + name);
			return;
		}
		UIPopupList p = go.GetComponent<UIPopupList>();
		UISlider s = go.GetComponent<UISlider>();
		UIToggle t = go.GetComponent<UIToggle>();
		UIInput i = go.GetComponent<UIInput>();
		if (p != null) {
			p.value = value;
		} else if (s != null) {
			s.value = F(value);
		} else if (t != null) {
			t.value = bool.Parse(value);
		} else if (i != null) {
			i.value = value;
		} else {
			Console.WriteLine("set: " + name + " takes no value");
		}
	}

	/// <summary>
	/// The object of that name: active ones first, else (when activeOnly is false) an inactive one.
	/// </summary>
	public static GameObject Find(string name, bool activeOnly) {
		GameObject found = null;
		foreach (GameObject go in Simulation.AllGameObjects()) {
			if (go.name != name) {
				continue;
			}
			if (go.activeInHierarchy) {
				return go;
			}
			if (!activeOnly && found == null) {
				found = go;
			}
		}
		return found;
	}

	void Show(string name) {
		GameObject go = Find(name, false);
		if (go == null) {
			Console.WriteLine("show " + name + ": none");
			return;
		}
		StringBuilder sb = new StringBuilder("show " + name + ":");
		sb.Append(go.activeInHierarchy ? " active" : " inactive");
		UILabel label = go.GetComponent<UILabel>();
		if (label == null) {
			label = go.GetComponentInChildren<UILabel>();
		}
		if (label != null) {
			sb.Append(" text=\"" + label.text.Replace("\n", "\\n") + "\"");
		}
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite != null) {
			sb.Append(" sprite=" + sprite.spriteName);
		}
		UIWidget widget = go.GetComponent<UIWidget>();
		if (widget != null) {
			sb.Append(" color=" + C(widget.color));
		}
		UIButton button = go.GetComponent<UIButton>();
		if (button != null) {
			sb.Append(button.isEnabled ? " enabled" : " disabled");
		}
		UISlider slider = go.GetComponent<UISlider>();
		if (slider != null) {
			sb.Append(" value=" + slider.value.ToString("0.00", inv));
		}
		UIToggle toggle = go.GetComponent<UIToggle>();
		if (toggle != null) {
			sb.Append(toggle.value ? " on" : " off");
		}
		UIPopupList popup = go.GetComponent<UIPopupList>();
		if (popup != null) {
			sb.Append(" value=" + popup.value + " items=" + string.Join(",", popup.items.ToArray()));
		}
		UITexture tex = go.GetComponent<UITexture>();
		if (tex != null) {
			sb.Append(" texture=" + (tex.mainTexture != null ? tex.mainTexture.name : "none"));
		}
		GUITexture gt = go.GetComponent<GUITexture>();
		if (gt != null) {
			sb.Append(" texture=" + (gt.texture != null ? gt.texture.name : "none") + " alpha=" + gt.color.a.ToString("0.00", inv));
		}
		Renderer rend = go.GetComponent<Renderer>();
		if (rend != null && rend.sharedMaterial != null) {
			Material m = rend.sharedMaterial;
			Texture main = m.GetTexture("_MainTex");
			sb.Append(" material=" + m.name + " texture=" + (main != null ? main.name : "none") + " color=" + C(m.GetColor("_Color")));
		}
		AudioSource audio = go.GetComponent<AudioSource>();
		if (audio != null) {
			sb.Append(" volume=" + audio.volume.ToString("0.00", inv) + (audio.isPlaying ? " playing" : ""));
		}
		Vector3 p = go.transform.localPosition;
		Vector3 r = go.transform.localRotation.eulerAngles;
		sb.Append(" pos=" + V(p) + " rot=" + V(r));
		if (go.transform.localScale != Vector3.one) {
			sb.Append(" scale=" + V(go.transform.localScale));
		}
		if (UICamera.selectedObject == go) {
			sb.Append(" selected");
		}
		Console.WriteLine(sb.ToString());
	}

	static string V(Vector3 v) {
		// + 0f turns -0 into 0.
		return string.Format(inv, "({0:0.##},{1:0.##},{2:0.##})", v.x + 0f, v.y + 0f, v.z + 0f);
	}

	static string C(Color c) {
		return string.Format(inv, "({0:0.##},{1:0.##},{2:0.##},{3:0.##})", c.r, c.g, c.b, c.a);
	}

	void Prefs() {
		StringBuilder sb = new StringBuilder("prefs:");
		foreach (KeyValuePair<string, object> kv in PlayerPrefs.GetAll()) {
			object v = kv.Value;
			string s = v is float ? ((float)v).ToString("0.###", inv) : Convert.ToString(v, inv);
			sb.Append(" " + kv.Key + "=" + s);
		}
		Console.WriteLine(sb.ToString());
	}

	/// <summary>
	/// The run as the game holds it: row, speed, score, multiplier, ships, state and power-ups.
	/// </summary>
	void Status() {
		MovePlayer mp = MovePlayer.TheInstance;
		if (mp == null) {
			Console.WriteLine("status: scene=" + sceneName + " no run");
			return;
		}
		UpdateScore us = UpdateScore.TheInstance;
		GenerateCubes gc = GenerateCubes.TheInstance;
		List<string> state = new List<string>();
		if (mp.AttractMode) state.Add("waiting");
		if (mp.isMoving) state.Add("moving");
		if (mp.IsPaused) state.Add("paused");
		if (mp.isDead) state.Add("dead");
		if (mp.levelEnded) state.Add("ended");
		List<string> powerUps = new List<string>();
		foreach (FieldInfo f in typeof(MovePlayer).GetFields()) {
			PowerUpHandler h = f.FieldType == typeof(PowerUpHandler) ? (PowerUpHandler)f.GetValue(mp) : null;
			if (h != null && h.isActiveOrDissolving) {
				powerUps.Add(f.Name.Replace("powerUp", ""));
			}
		}
		StringBuilder sb = new StringBuilder("status: scene=" + sceneName);
		sb.Append(" row=" + mp.Row + " column=" + mp.Column);
		sb.Append(" speed=" + mp.Speed.ToString("0.##", inv));
		sb.Append(" score=" + us.currentScore + " multiplier=" + us.currentMultiplier + " ships=" + us.shipsLeft);
		sb.Append(" rows=" + gc.totRows);
		sb.Append(" state=" + (state.Count > 0 ? string.Join(",", state.ToArray()) : "none"));
		sb.Append(" powerups=" + (powerUps.Count > 0 ? string.Join(",", powerUps.ToArray()) : "none"));
		Console.WriteLine(sb.ToString());
	}
}
