using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Short helpers that make a scene's objects: one per kind of widget, so a scene builder reads as the
/// list of its objects, their field values and their wiring.
/// </summary>
public static class SceneKit {

	// Layer of the UI objects; the UI camera draws it.
	public const int uiLayer = 5;

	public static readonly string[] difficulties = { "easy", "medium", "hard", "extreme" };

	public static GameObject Obj(string name, GameObject parent = null) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
			go.layer = parent.layer;
		}
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go;
	}

	public static GameObject Obj(string name, GameObject parent, float x, float y) {
		GameObject go = Obj(name, parent);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component {
		return go.AddComponent<T>();
	}

	/// <summary>
	/// A text label; with a key its text comes from the current language.
	/// </summary>
	public static UILabel Label(string name, GameObject parent, string text, string key = null) {
		GameObject go = Obj(name, parent);
		UILabel l = Add<UILabel>(go);
		l.text = text;
		if (key != null) {
			Add<UILocalize>(go).key = key;
		}
		return l;
	}

	public static UISprite Sprite(string name, GameObject parent, string spriteName) {
		UISprite s = Add<UISprite>(Obj(name, parent));
		s.spriteName = spriteName;
		return s;
	}

	/// <summary>
	/// Makes go a button: a collider and a UIButton, its label being go's own widget (or a child).
	/// </summary>
	public static UIButton MakeButton(GameObject go) {
		BoxCollider c = Add<BoxCollider>(go);
		c.size = new Vector3(300, 60, 1);
		return Add<UIButton>(go);
	}

	/// <summary>
	/// A button labelled by a key of the language file, running target.method on click.
	/// </summary>
	public static UIButton Button(string name, GameObject parent, string key, MonoBehaviour target = null, string method = null) {
		UILabel l = Label(name, parent, key, key);
		UIButton b = MakeButton(l.gameObject);
		if (target != null) {
			OnClick(b, target, method);
		}
		return b;
	}

	/// <summary>
	/// A button drawn as a sprite, optionally with a label child.
	/// </summary>
	public static UIButton SpriteButton(string name, GameObject parent, string spriteName, string key = null) {
		UISprite s = Sprite(name, parent, spriteName);
		if (key != null) {
			Label("Label", s.gameObject, key, key);
		}
		return MakeButton(s.gameObject);
	}

	public static void OnClick(UIButton b, MonoBehaviour target, string method) {
		b.onClick.Add(new EventDelegate(target, method));
	}

	public static void OnClick(UIButton b, MonoBehaviour target, string method, object argument) {
		b.onClick.Add(new EventDelegate(target, method, argument));
	}

	/// <summary>
	/// Keyboard navigation links of a button (the game's own UIButtonKeys subclass).
	/// </summary>
	public static myUIButtonKeys Keys(Component button) {
		myUIButtonKeys k = button.GetComponent<myUIButtonKeys>();
		return k != null ? k : Add<myUIButtonKeys>(button.gameObject);
	}

	/// <summary>
	/// Links buttons top to bottom (up/down, wrapping), each getting myUIButtonKeys.
	/// </summary>
	public static void Column(params Component[] buttons) {
		for (int i = 0; i < buttons.Length; i++) {
			myUIButtonKeys k = Keys(buttons[i]);
			k.selectOnUp = Keys(buttons[(i + buttons.Length - 1) % buttons.Length]);
			k.selectOnDown = Keys(buttons[(i + 1) % buttons.Length]);
		}
	}

	/// <summary>
	/// Links buttons left to right (wrapping).
	/// </summary>
	public static void Row(params Component[] buttons) {
		for (int i = 0; i < buttons.Length; i++) {
			myUIButtonKeys k = Keys(buttons[i]);
			k.selectOnLeft = Keys(buttons[(i + buttons.Length - 1) % buttons.Length]);
			k.selectOnRight = Keys(buttons[(i + 1) % buttons.Length]);
		}
	}

	public static UISlider Slider(string name, GameObject parent, float value, MonoBehaviour target = null, string method = null) {
		GameObject go = Obj(name, parent);
		Add<UISprite>(go).spriteName = "slider";
		Add<BoxCollider>(go).size = new Vector3(300, 40, 1);
		UISlider s = Add<UISlider>(go);
		s.value = value;
		if (target != null) {
			s.onChange.Add(new EventDelegate(target, method));
		}
		return s;
	}

	/// <summary>
	/// A labelled on/off toggle (in a group when group is not 0); with a key the label is localized.
	/// </summary>
	public static UIToggle Toggle(string name, GameObject parent, string text, string key, bool value, int group = 0) {
		UILabel l = Label(name, parent, text, key);
		Sprite("Check", l.gameObject, "check");
		UIToggle t = Add<UIToggle>(l.gameObject);
		t.group = group;
		t.value = value;
		return t;
	}

	public static UIPopupList Popup(string name, GameObject parent, params string[] items) {
		UILabel l = Label(name, parent, items.Length > 0 ? items[0] : "");
		Add<BoxCollider>(l.gameObject).size = new Vector3(300, 40, 1);
		UIPopupList p = Add<UIPopupList>(l.gameObject);
		p.items.AddRange(items);
		return p;
	}

	public static UIInput TextInput(string name, GameObject parent, string text) {
		GameObject go = Obj(name, parent);
		Add<UISprite>(go).spriteName = "textbox";
		Add<BoxCollider>(go).size = new Vector3(400, 50, 1);
		UIInput input = Add<UIInput>(go);
		input.label = Label("Label", go, text);
		return input;
	}

	/// <summary>
	/// A position tween, stopped as a scene holds it, going from `from` to where the object rests.
	/// </summary>
	public static TweenPosition Slide(GameObject go, Vector3 from, float duration = 0.3f) {
		TweenPosition tp = Add<TweenPosition>(go);
		tp.from = from;
		tp.to = go.transform.localPosition;
		tp.duration = duration;
		tp.enabled = false;
		return tp;
	}

	public static AudioSource Audio(GameObject go, AudioClip clip = null, bool loop = false) {
		AudioSource a = Add<AudioSource>(go);
		a.clip = clip;
		a.loop = loop;
		return a;
	}

	public static AudioClip Clip(string path) {
		return Resources.Load(path) as AudioClip;
	}

	public static Texture2D Tex(string path) {
		return Resources.Load(path) as Texture2D;
	}

	public static Material Mat(string name) {
		Material m = new Material(Shader.Find("Diffuse"));
		m.name = name;
		return m;
	}

	/// <summary>
	/// The UI root, its camera (drawing the UI layer, sending keys to the selected widget) and
	/// the anchor the pages hang from.
	/// </summary>
	public static GameObject UIRootObj(out Camera uiCamera) {
		GameObject root = Obj("UI Root");
		root.layer = uiLayer;
		Add<UIRoot>(root).manualHeight = 720;
		GameObject camGo = Obj("UICamera", root);
		uiCamera = Add<Camera>(camGo);
		uiCamera.cullingMask = 1 << uiLayer;
		uiCamera.orthographic = true;
		Add<UICamera>(camGo);
		return root;
	}

	/// <summary>
	/// The root that prefab templates hang from: inactive, so they stay out of the scene.
	/// </summary>
	public static GameObject Prefabs() {
		GameObject p = Obj("Prefabs");
		p.SetActive(false);
		return p;
	}

	/// <summary>
	/// The objects every scene holds: on the desktop player the Steam component (first scene only,
	/// unless --no-steam; it keeps itself), the language pick, the choices passed between scenes
	/// (first scene: from the options), available themes, save data, store and services, and the
	/// loading screen. Made first, since the rest reads them as it wakes.
	/// </summary>
	public static void Persistent(Host host) {
		if (host.firstScene && host.options.steam && host.isDesktop) {
			Add<Steamworks>(Obj("Steamworks"));
		}
		// The language is picked before any text is localized.
		Add<languageAutoSelect>(Obj("LanguageAutoSelect"));
		if (host.firstScene) {
			host.ApplyOptions(CrossLevelVariables.instance);
		}
		Add<availableThemesManager>(Obj("AvailableThemes")).availableThemes = new List<string>(Host.themes);
		Add<levelsDataManager>(Obj("LevelsData"));
		Add<ServicesManager>(Obj("Services"));
		GameObject loading = Obj("LoadingScreen");
		loading.layer = uiLayer;
		GameObject overlay = Label("LoadingOverlay", loading, "loading", "loading").gameObject;
		overlay.SetActive(false);
		Add<loadingScreen>(loading).loadingOverlay = overlay;
	}
}
