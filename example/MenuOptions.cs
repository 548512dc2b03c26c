/*
 * Builds two MenuScene tabs. The options tab has four pages (audio, graphics, language, controls)
 * and a column of category buttons. Category button i carries optionID i, the shared arrow and the
 * control to select on entering; OptionTabManager gets the pages in the same order. The language
 * page ties thirteen grouped toggles to a languageToggleManager, and the controls page picks
 * keyboard or gamepad help by build type. The ships tab wires a ShipsManager to prev and next
 * buttons, five colour buttons, red, green and blue sliders, and save and reset buttons. It also
 * wires hidden ship models that wear the same materials the runs use.
 */
using System.Collections.Generic;
using UnityEngine;
using static SceneKit;

/// <summary>
/// Menu pages for settings: options (audio, graphics, language, controls) and ship colours.
/// </summary>
public partial class MenuScene {

	// Language names as languageAutoSelect stores them (the language files' names).
	public static readonly string[] languages = { "English", "Italiano", "French", "German", "Spanish", "Dutch",
		"Norwegian", "Portoguese", "Russian", "Turkish", "Japanese", "Chinese", "Korean" };

	// The run's ship models, by the names it matches to CrossLevelVariables.shipName.
	public static readonly string[] shipNames = { "PowerShip", "ArrowShip", "DeltaShip" };

	void OptionsTab() {
		GameObject panel;
		GameObject tab = Tab("TabOptions", out panel);
		OptionTabManager otm = Add<OptionTabManager>(tab);
		// One arrow sprite, shared by every category button and by the back button.
		GameObject arrow = Sprite("OptionArrow", panel, "arrow").gameObject;
		GameObject pages = Obj("Pages", panel, 250, 0);

		GameObject audio = Obj("PageAudio", pages);
		// music and sfx are the menu's own AudioSources; each slider drives only its own.
		UISlider musicSlider = VolumeSlider("MusicSlider", audio, VolumeSet.SoundType.music, music);
		UISlider sfxSlider = VolumeSlider("SfxSlider", audio, VolumeSet.SoundType.sfx, sfx);
		Column(musicSlider, sfxSlider);

		GameObject graphics = Obj("PageGraphics", pages);
		// Kept in a variable because it is the graphics page's first selection.
		UIToggle effects = PrefsToggle<AdditionalEffectsToggle>("EffectsToggle", graphics, "additionalEffects");
		Column(effects, PrefsToggle<VSyncToggle>("VSyncToggle", graphics, "vsync"));

		GameObject language = Obj("PageLanguage", pages);
		UILabel title = Label("LanguageTitle", language, "language", "language");
		Add<BoxCollider>(title.gameObject).size = new Vector3(300, 40, 1);
		languageSpecificScale scale = Add<languageSpecificScale>(title.gameObject);
		// Parallel arrays: Russian is scaled to 0.8 in width and German to 0.85, with height left
		// at 1.
		scale.language = new string[] { "Russian", "German" };
		scale.xScale = new float[] { 0.8f, 0.85f };
		scale.yScale = new float[] { 1f, 1f };
		Add<DestroyChineseKorean>(Label("FontNote", language, "fontNote", "fontNote").gameObject);
		GameObject list = Obj("LanguageList", language, 0, -60);
		List<UIToggle> toggles = new List<UIToggle>();
		List<languageData> data = new List<languageData>();
		foreach (string l in languages) {
			// The language name is the toggle's text, it has no language key, it starts off, and
			// the last argument puts all the language toggles in the same group.
			UIToggle t = Toggle("Lang_" + l, list, l, null, false, 1);
			data.Add(Add<languageData>(t.gameObject));
			// Each toggle's languageData holds its language, in the same order as languages.
			data[data.Count - 1].language = l;
			toggles.Add(t);
		}
		Column(toggles.ToArray());
		// Made after the toggles, whose languageData it reads when the page opens.
		languageToggleManager ltm = Add<languageToggleManager>(Obj("LanguageToggles", language));
		ltm.languageToggles = data.ToArray();
		foreach (UIToggle t in toggles) {
			t.onChange.Add(new EventDelegate(ltm, "selectionChanged"));
			// A click turns the language's toggle on (the group turns the others off).
			OnClick(MakeButton(t.gameObject), t, "set_value", true);
		}
		// The popup lists the same names as the toggles.
		UIPopupList popup = Popup("LanguagePopup", language, languages);
		Add<LocalizationChanger>(popup.gameObject);
		Add<LocalizeOtherStuff>(language).stuffToLocalize = new GameObject[] { storyButton };

		GameObject controls = Obj("PageControls", pages);
		GameObject keyboardHelp = Label("KeyboardHelp", controls, "keyboardHelp", "keyboardHelp").gameObject;
		GameObject gamepadHelp = Label("GamepadHelp", controls, "gamepadHelp", "gamepadHelp").gameObject;
		// The keyboard help is the default; the gamepad help is the samsung build's object set.
		ActivateByBuildType abt = Add<ActivateByBuildType>(controls);
		abt.defaultObjects = new GameObject[] { keyboardHelp };
		abt.samsungObjects = new GameObject[] { gamepadHelp };
		InputHint("ControlsHint", controls);

		// The order of pages, categories and first must match, since category i shows page i and
		// selects first[i]. For example, Option_language (i = 2) selects toggles[0], Lang_English.
		otm.optionTabs = new GameObject[] { audio, graphics, language, controls };
		string[] categories = { "audio", "graphics", "language", "controls" };
		GameObject[] first = { musicSlider.gameObject, effects.gameObject, toggles[0].gameObject, keyboardHelp };
		List<Component> column = new List<Component>();
		for (int i = 0; i < categories.Length; i++) {
			UIButton b = Button("Option_" + categories[i], panel, "option_" + categories[i]);
			// Buttons step down 80 units from y = 150: 150, 70, -10 and -90.
			b.transform.localPosition = new Vector3(-400, 150 - i * 80, 0);
			ButtonOptionCategory c = Add<ButtonOptionCategory>(b.gameObject);
			c.optionID = i;
			// Only the audio button starts selected.
			c.startSelected = i == 0;
			c.arrow = arrow.transform;
			c.selectOnEnter = first[i];
			c.arrowOffset = 0;
			OnClick(b, c, "selectOption");
			column.Add(b);
		}
		Add<ButtonStartSelected>(column[0].gameObject);
		UIButton back = BackButton("ButtonOptionsBack", tab, panel, tabMain);
		// The back button also gets the shared arrow.
		Add<ButtonOptionsBack>(back.gameObject).arrow = arrow;
		column.Add(back);
		Column(column.ToArray());
	}

	/// <summary>
	/// A volume slider that sets and saves the volume of its sources (nudged by the arrows while
	/// selected).
	/// </summary>
	/// <summary>
	/// A toggle kept in PlayerPrefs[key] (on at first); a click flips it through the game's own
	/// method, which saves and applies it.
	/// </summary>
	UIToggle PrefsToggle<T>(string name, GameObject parent, string key) where T : PlayerPrefsToggleLink {
		// The toggle's key doubles as its text and language key, and it is created on, matching
		// the link's default of true.
		UIToggle t = Toggle(name, parent, key, key, true);
		T link = Add<T>(t.gameObject);
		link.keyName = key;
		link.defaultValue = true;
		OnClick(MakeButton(t.gameObject), link, "toggleValue");
		return t;
	}

	/// <summary>
	/// The slider is created at 1. The VolumeSet then sets it from the saved volume, onChange
	/// passes each change to SetValue, and the Horizontal axis nudges it while it is selected.
	/// </summary>
	UISlider VolumeSlider(string name, GameObject parent, VolumeSet.SoundType type, AudioSource target) {
		// Made before the slider, so that it sets the slider from the saved volume before the
		// slider's start saves the slider's value.
		VolumeSet vs = Add<VolumeSet>(Obj(name + "Volume", parent));
		UISlider s = Slider(name, parent, 1f);
		vs.type = type;
		vs.sliderController = s;
		vs.targets = new AudioSource[] { target };
		s.onChange.Add(new EventDelegate(vs, "SetValue"));
		sliderKeyboardController k = Add<sliderKeyboardController>(s.gameObject);
		k.mySlider = s;
		k.axisName = "Horizontal";
		return s;
	}

	void ShipsTab() {
		GameObject panel;
		GameObject tab = Tab("TabShips", out panel);
		// Made before the ships, whose Awake reads it.
		ShipsManager sm = Add<ShipsManager>(tab);
		sm.shipNameLabel = Label("ShipName", panel, "");
		UIButton prev = SpriteButton("ButtonPrevShip", panel, "arrow");
		OnClick(prev, sm, "prevShip");
		UIButton next = SpriteButton("ButtonNextShip", panel, "arrow");
		OnClick(next, sm, "nextShip");
		UIPopupList popup = Popup("ShipPopup", panel, shipNames);
		// The first ship name is the default.
		Add<ShipChanger>(popup.gameObject).defaultShipName = shipNames[0];

		GameObject colors = Obj("Colors", panel, 0, -100);
		sm.colorButtons = new UIWidget[5];
		sm.colorButtonsBorders = new UIButton[5];
		for (int i = 0; i < 5; i++) {
			UIButton border = SpriteButton("Color_" + i, colors, "colorBorder");
			// Five buttons 80 units apart, centred on x = 0: -160, -80, 0, 80 and 160.
			border.transform.localPosition = new Vector3(i * 80 - 160, 0, 0);
			ButtonSelectColor sc = Add<ButtonSelectColor>(border.gameObject);
			sc.colorIndex = i;
			OnClick(border, sc, "selectColor");
			sm.colorButtonsBorders[i] = border;
			// The swatch is a child of its border; colorButtons and colorButtonsBorders share an
			// index.
			sm.colorButtons[i] = Sprite("Swatch_" + i, border.gameObject, "colorSwatch");
		}
		Row(sm.colorButtonsBorders);
		// All three sliders call the same setValuesFromSliders method.
		sm.redSlider = Slider("RedSlider", panel, 1f, sm, "setValuesFromSliders");
		sm.greenSlider = Slider("GreenSlider", panel, 1f, sm, "setValuesFromSliders");
		sm.blueSlider = Slider("BlueSlider", panel, 1f, sm, "setValuesFromSliders");
		UIButton save = Button("ButtonSaveShip", panel, "save", sm, "save");
		Add<buttonSetShipMaterialColors>(save.gameObject);
		sm.saveButton = save;
		UIButton reset = Button("ButtonResetShip", panel, "reset", sm, "reset");
		UIButton back = BackButton("ButtonShipsBack", tab, panel, tabMain);
		// Besides going back, this button sets the turntable idle.
		OnClick(back, turntable, "setIdle");
		Row(prev, next);
		Row(save, reset);
		Column(next, sm.colorButtonsBorders[0], sm.redSlider, sm.greenSlider, sm.blueSlider, save, back);
		Add<ButtonStartSelected>(next.gameObject);

		// One row of five colours for each ship, in shipNames order, one colour per colour button.
		Color[][] defaults = {
			new Color[] { new Color(0.1f, 0.6f, 1f), new Color(1f, 1f, 1f), new Color(0.2f, 0.2f, 0.25f), new Color(1f, 0.4f, 0f), new Color(0f, 1f, 0.6f) },
			new Color[] { new Color(1f, 0.2f, 0.3f), new Color(0.9f, 0.9f, 0.9f), new Color(0.1f, 0.1f, 0.1f), new Color(1f, 0.9f, 0f), new Color(0.5f, 0f, 1f) },
			new Color[] { new Color(0.2f, 1f, 0.3f), new Color(0.8f, 0.8f, 1f), new Color(0.15f, 0.1f, 0.2f), new Color(1f, 0.2f, 0.8f), new Color(0f, 0.8f, 1f) }
		};
		GameObject models = Obj("ShipModels", tab);
		sm.ships = new shipColorsManager[shipNames.Length];
		for (int i = 0; i < shipNames.Length; i++) {
			GameObject ship = Obj("Ship_" + shipNames[i], models);
			// The material the run's ship of that name wears.
			Material m = LevelMaterials.Ships(host)[i];
			// No mesh is assigned here.
			Add<MeshFilter>(ship);
			Add<MeshRenderer>(ship).sharedMaterial = m;
			shipColorsManager c = Add<shipColorsManager>(ship);
			c.shipName = shipNames[i];
			c.defaultColors = defaults[i];
			c.shipMaterial = new Material[] { m };
			// Every model starts inactive.
			ship.SetActive(false);
			sm.ships[i] = c;
		}
	}
}
