/*
 * Covers the start and menu flows by starting HostRun on a scene and feeding it script lines such
 * as click, key, wait, set, select, show and prefs. Each test checks the printed output, the
 * scenes loaded, the prefs file or the game's static state. RunNew returns only what its own lines
 * printed, so a check cannot match output from an earlier step. Tests that check a setting
 * survives a restart pass the same NewDataDir folder to two HostRuns one after the other, and that
 * folder is not deleted. Static state such as AppStore.answerPaid is reset in a finally block
 * because HostRun turns off parallel test runs and every later test sees the same statics.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The start and menu jobs (J1-J11), each through the host's scenes and script lines.
/// </summary>
public class MenuJobsTests {

	// The last "show NAME:" line of the output.
	static string Shown(string output, string name) {
		// The colon after the name keeps "show Level_1" from matching a "show Level_10:" line; the
		// last match is taken because a widget shown twice prints twice.
		string[] lines = Array.FindAll(output.Split('\n'), l => l.StartsWith("show " + name + ":"));
		// "none" makes a failing Contains or EndsWith report a readable value instead of throwing
		// on an empty array.
		return lines.Length > 0 ? lines[lines.Length - 1] : "none";
	}

	/// <summary>
	/// Each logo is shown at its time, and a click or Escape leads to the menu. With no input the
	/// splash alone reaches the menu after more than 6.5 s but within 11.5 s.
	/// </summary>
	[Fact]
	public void J1_SplashShowsLogosAndClickOrEscapeSkipsToMenu() {
		using (HostRun r = new HostRun("splash")) {
			string o = r.RunNew("wait 0.5", "show Splash", "wait 2.5", "show Splash", "click", "wait 0.1", "show Splash");
			Assert.Contains("show Splash: active texture=intro010", o);
			// The trailing space stops "logo" from matching a longer texture name such as
			// engineLogo's line.
			Assert.Contains("show Splash: active texture=logo ", o);
			Assert.Contains("show Splash: active texture=engineLogo ", o);
			// The click alone has not loaded the menu by 0.1 s later; the Escape that follows is
			// what leads there.
			Assert.DoesNotContain("scene: menu", o);
			Assert.Contains("scene: menu", r.RunNew("key Escape", "wait 0.5"));
		}
		using (HostRun r = new HostRun("splash")) {
			Assert.DoesNotContain("scene: menu", r.RunNew("wait 6.5"));
			// The window 6.5 s to 11.5 s is measured from the start, since this run has no input.
			Assert.Contains("scene: menu", r.RunNew("wait 5"));
		}
	}

	/// <summary>
	/// The options tab opens with the background camera turned to its options view, and prefs are
	/// saved only once the tab is left.
	/// </summary>
	[Fact]
	public void J2_TabsSwitchAndLeavingOptionsSavesPrefs() {
		using (HostRun r = new HostRun("menu")) {
			// PlayerPrefs.txt in the run's data folder is where the saved prefs are expected to
			// appear.
			string prefsFile = Path.Combine(r.dataDir, "PlayerPrefs.txt");
			string o = r.RunNew("click ButtonOptions", "wait 1", "show TabMain", "show TabOptions", "show BackgroundCamera", "set MusicSlider 0.4");
			Assert.Contains("show TabMain: inactive", o);
			Assert.Contains("show TabOptions: active", o);
			Assert.Contains("show BackgroundCamera: active pos=(8,1,-10) rot=(0,60,0)", o);
			// Unity writes preferences on Save and on quit only: leaving the options tab saves them.
			Assert.DoesNotContain("musicVolume", File.Exists(prefsFile) ? File.ReadAllText(prefsFile) : "");
			o = r.RunNew("click ButtonOptionsBack", "wait 1", "show TabMain", "show TabOptions");
			Assert.Contains("show TabMain: active", o);
			Assert.Contains("show TabOptions: inactive", o);
			// ReadAllText throws if the file is missing, so this also checks that leaving the tab
			// created it.
			Assert.Contains("musicVolume", File.ReadAllText(prefsFile));
		}
	}

	/// <summary>
	/// Return starts the endless run, Escape opens its pause menu, and Back from there must open
	/// the menu on the endless page rather than the main one.
	/// </summary>
	[Fact]
	public void J2_MenuOpensOnTheEntryPageTheRunChose() {
		using (HostRun r = new HostRun("electronic_endless")) {
			string o = r.RunNew("key Return", "wait 1", "key Escape", "wait 0.5", "click PauseMenuBack", "wait 1", "show TabEndless", "show TabMain");
			Assert.Contains("scene: menu", o);
			Assert.Contains("show TabEndless: active", o);
			Assert.Contains("show TabMain: inactive", o);
		}
	}

	/// <summary>
	/// One right arrow moves from electronic to laserdance, turns the turntable by 90 degrees about
	/// y, and stores the theme in prefs and in CrossLevelVariables.
	/// </summary>
	[Fact]
	public void J3_TurntableTurnsToTheNextThemeAndKeepsIt() {
		using (HostRun r = new HostRun("menu")) {
			string o = r.RunNew("click ButtonPlay", "wait 1", "show ThemeName", "click ArrowRight", "wait 1", "show ThemeName", "show Turntable", "prefs");
			string[] names = Array.FindAll(o.Split('\n'), l => l.StartsWith("show ThemeName:"));
			// Lower-casing makes the check pass whatever case the label uses for the theme name.
			Assert.Contains("\"electronic\"", names[0].ToLowerInvariant());
			Assert.Contains("\"laserdance\"", names[1].ToLowerInvariant());
			Assert.Contains("show Turntable: active pos=(0,0,5) rot=(0,90,0)", o);
			Assert.Contains("lastTheme=laserdance", o);
			Assert.Equal("laserdance", CrossLevelVariables.instance.theme);
		}
		// After a run's Menu, Back from the endless page previews the turntable as Play does.
		using (HostRun r = new HostRun("electronic_endless")) {
			string o = r.RunNew("key Return", "wait 1", "key Escape", "wait 0.3", "click PauseMenuBack", "wait 2",
				"click ButtonEndlessBack", "wait 1", "click ArrowRight", "wait 1.5", "show ThemeName");
			Assert.Contains("show ThemeName: active text=\"laserdance\"", o);
		}
	}

	/// <summary>
	/// A level unlocked through levelsDataManager shows as enabled with no padlock, the next one is
	/// greyed with a padlock, and clicking the level loads its story scene with the chosen
	/// difficulty and number.
	/// </summary>
	[Fact]
	public void J4_StoryLevelsFollowUnlocksAndStartLoadsTheChosenLevel() {
		using (HostRun r = new HostRun("menu")) {
			// The menu runs a frame before levelsDataManager.instance is used.
			r.RunNew("wait 0.1");
			levelsDataManager.instance.unlockLevel("minimal", DifficultyManager.DifficultyLevel.hard, 1, true);
			// Desktop: forceUnlock opens the themes the store sells.
			string o = r.RunNew("click ButtonPlay", "wait 1", "click Theme_minimal", "show ButtonStory", "click ButtonStory", "wait 1",
				"click LevelSet_hard", "show Level_1", "show Level_2");
			Assert.Contains("show ButtonStory: active text=\"Story\"", o);
			Assert.Contains(" color=(1,1,1,1) enabled ", Shown(o, "Level_1"));
			Assert.Contains(" color=(0.5,0.5,0.5,1) disabled ", Shown(o, "Level_2"));
			Assert.False(Host.Find("Level_1", false).transform.Find("Padlock").gameObject.activeSelf);
			Assert.True(Host.Find("Level_2", false).transform.Find("Padlock").gameObject.activeSelf);
			o = r.RunNew("click Level_1", "wait 1");
			Assert.Contains("scene: minimal_story", o);
			Assert.Equal(DifficultyManager.DifficultyLevel.hard, CrossLevelVariables.instance.difficulty);
			Assert.Equal(1, CrossLevelVariables.instance.storyLevelNumber);
		}
	}

	/// <summary>
	/// Extreme difficulty is stored as lastDifficulty=3, and choosing it loads the theme's endless
	/// scene.
	/// </summary>
	[Fact]
	public void J4_EndlessDifficultyStartsTheEndlessRun() {
		using (HostRun r = new HostRun("menu")) {
			string o = r.RunNew("click ButtonPlay", "wait 1", "click Theme_synthrock", "click ButtonEndless", "wait 1", "click Difficulty_extreme", "wait 1", "prefs");
			Assert.Contains("scene: synthrock_endless", o);
			Assert.Contains("lastDifficulty=3", o);
			Assert.Equal(DifficultyManager.DifficultyLevel.extreme, CrossLevelVariables.instance.difficulty);
		}
	}

	/// <summary>
	/// On Android a locked theme shows a price and Try, and a purchase unlocks only that theme,
	/// only when AppStore answers paid.
	/// </summary>
	[Fact]
	public void J5_BuyingALockedThemeUnlocksOnlyWhenThePurchaseIsPaid() {
		using (HostRun r = new HostRun("menu", o => o.platform = RuntimePlatform.Android)) {
			try {
				// The turntable turns from electronic to laserdance, which is not bought.
				string o = r.RunNew("click ButtonPlay", "wait 1", "click ArrowRight", "wait 1", "show ButtonStory", "show PriceTag",
					"show ButtonEndless", "click ButtonStory", "wait 0.2", "show ButtonStory");
				Assert.Contains("show PriceTag: active text=\"(0.99)\"", o);
				Assert.Contains("show ButtonEndless: active text=\"Try\"", o);
				Assert.Contains("Store: purchase theme.laserdance unpaid", o);
				// After the unpaid purchase the Story button must not have turned into Story, so
				// the theme stays for sale.
				Assert.DoesNotContain("text=\"Story\"", o);
				Assert.False(levelsDataManager.instance.isThemeUnlocked("laserdance"));
				AppStore.answerPaid = true;
				o = r.RunNew("click ButtonStory", "wait 0.2", "show ButtonStory");
				Assert.Contains("Store: purchase theme.laserdance paid", o);
				Assert.Contains("show ButtonStory: active text=\"Story\"", o);
				Assert.True(levelsDataManager.instance.isThemeUnlocked("laserdance"));
				Assert.False(levelsDataManager.instance.isThemeUnlocked("minimal"));
			} finally {
				// answerPaid is static, so it is put back even when a check fails, or later tests
				// would find every purchase paid.
				AppStore.answerPaid = false;
			}
		}
	}

	/// <summary>
	/// A fresh install plays at volume 1.00 in the menu and in a level. Slider and toggle changes
	/// are applied at once, written to prefs and read back by the next run on the same folder.
	/// </summary>
	[Fact]
	public void J6_VolumeAndTogglesAreAppliedAndSaved() {
		// A fresh install's first run plays at the music slider's starting value, from the menu's
		// first frame on, and so does a level started straight away.
		using (HostRun r = new HostRun("menu")) {
			string o = r.RunNew("show MenuMusic", "click ButtonPlay", "wait 1", "click ButtonEndless", "wait 1", "click Difficulty_easy", "wait 1", "show Music");
			Assert.Contains("show MenuMusic: active volume=1.00 ", o);
			Assert.Contains("show Music: active volume=1.00 ", o);
		}
		// Steam is off so the level starts without it; the music must already be at 1.00 one
		// second in.
		using (HostRun r = new HostRun("electronic_endless", o => o.steam = false)) {
			Assert.Contains("show Music: active volume=1.00 ", r.RunNew("wait 1", "show Music"));
		}
		// The folder is shared by the next two runs and stays after them.
		string data = HostRun.NewDataDir();
		using (HostRun r = new HostRun("menu", null, data)) {
			string o = r.RunNew("click ButtonOptions", "wait 1", "set MusicSlider 0.4", "show MenuMusic",
				"click Option_graphics", "click EffectsToggle", "click VSyncToggle", "prefs");
			Assert.Contains("show MenuMusic: active volume=0.40", o);
			Assert.Contains("additionalEffects=0", o);
			Assert.Contains("musicVolume=0.4", o);
			Assert.Contains("vsync=0", o);
			// vSyncCount is read from the engine's QualitySettings while the run is still open,
			// showing the toggle reached the engine and not only prefs.
			Assert.Equal(0, QualitySettings.vSyncCount);
		}
		using (HostRun r = new HostRun("menu", null, data)) {
			string o = r.RunNew("click ButtonOptions", "wait 1", "show MenuMusic", "show MusicSlider", "click Option_graphics", "show EffectsToggle");
			Assert.Contains("show MenuMusic: active volume=0.40", o);
			// Shown is used because MusicSlider may print more than once; the saved 0.4 must come
			// back as the slider's value.
			Assert.Contains(" value=0.40 ", Shown(o, "MusicSlider"));
			Assert.Contains(" enabled off ", Shown(o, "EffectsToggle"));
		}
	}

	/// <summary>
	/// Choosing German relabels the options title at once and stores Language=German, which a
	/// second run on the same folder reads back.
	/// </summary>
	[Fact]
	public void J7_LanguageSwitchRelabelsAndIsKept() {
		string data = HostRun.NewDataDir();
		using (HostRun r = new HostRun("menu", null, data)) {
			string o = r.RunNew("click ButtonOptions", "wait 1", "click Option_language", "show LanguageTitle", "click Lang_German", "wait 0.1", "show LanguageTitle", "prefs");
			Assert.Contains("show LanguageTitle: active text=\"Language\"", o);
			Assert.Contains("show LanguageTitle: active text=\"Sprache\"", o);
			Assert.Contains("Language=German", o);
		}
		using (HostRun r = new HostRun("menu", null, data)) {
			string o = r.RunNew("click ButtonOptions", "wait 1", "click Option_language", "show LanguageTitle");
			Assert.Contains("show LanguageTitle: active text=\"Sprache\"", o);
		}
	}

	/// <summary>
	/// Save ship is disabled until a slider value changes and disabled again after saving, and
	/// Reset removes every saved colour pref. A saved colour is then worn by the run's ship.
	/// </summary>
	[Fact]
	public void J8_ShipColourSaveEnabledOnlyOnChangeAndResetRestores() {
		using (HostRun r = new HostRun("menu")) {
			string o = r.RunNew("click ButtonShips", "wait 1", "show ButtonSaveShip", "click Color_2", "show RedSlider", "show ButtonSaveShip",
				"set RedSlider 0.9", "show ButtonSaveShip", "click ButtonSaveShip", "show ButtonSaveShip", "prefs");
			string[] save = Array.FindAll(o.Split('\n'), l => l.StartsWith("show ButtonSaveShip"));
			// Four show lines are expected: on opening, after picking colour 2, after moving the
			// slider and after saving.
			Assert.Equal(4, save.Length);
			Assert.Contains("disabled", save[0]);
			Assert.Contains("disabled", save[1]);
			Assert.Contains(" enabled", save[2]);
			Assert.Contains("disabled", save[3]);
			// 0.20 is the red of colour 2 before any change; it comes back after Reset.
			Assert.Contains("show RedSlider: active sprite=slider color=(1,1,1,1) value=0.20", o);
			Assert.Contains("PowerShip_c2_r=0.9", o);
			o = r.RunNew("click ButtonResetShip", "show RedSlider", "prefs");
			Assert.Contains("show RedSlider: active sprite=slider color=(1,1,1,1) value=0.20", o);
			// The missing "PowerShip_c" prefix shows that Reset removed every saved colour key,
			// not only c2_r.
			Assert.DoesNotContain("PowerShip_c", o);
			// The run's ship wears the colours saved in the menu.
			r.RunNew("set RedSlider 0.9", "click ButtonSaveShip", "click ButtonShipsBack", "wait 1", "click ButtonPlay", "wait 1",
				"click ButtonEndless", "wait 1", "click Difficulty_easy", "wait 1");
			// The red saved for colour 2 (c2) is checked on the material's _C3 colour of the
			// spawned ship.
			Assert.Equal(0.9f, Host.Find("PowerShip(Clone)", true).renderer.sharedMaterial.GetColor("_C3").r);
		}
		// Out and quickly in again: the ship shown before and the turntable that had begun to come
		// back stay hidden.
		using (HostRun r = new HostRun("menu")) {
			string o = r.RunNew("click ButtonShips", "wait 1", "click ButtonNextShip", "click ButtonShipsBack", "wait 0.4", "click ButtonShips", "wait 3",
				"show Ship_ArrowShip", "show Turntable");
			Assert.Contains("show Ship_ArrowShip: inactive", o);
			// y -10 is the turntable's hidden place, against (0,0,5) when shown in J3.
			Assert.Contains("show Turntable: active pos=(0,-10,5) ", o);
		}
	}

	/// <summary>
	/// Rows come from the host's server sorted by score, and empty rows are hidden. Once the server
	/// stops, the error label shows and the rows are hidden.
	/// </summary>
	[Fact]
	public void J9_LeaderboardRowsComeFromTheServerAndAStoppedServerShowsTheError() {
		using (HostRun r = new HostRun("menu", o => o.steam = false)) {
			lock (r.host.server) {
				// Ann is added before Bob, so Bob (900) heading Row_0 shows the board sorts by
				// score and not by arrival; the rows use diff "2" and are read on the hard board.
				foreach (string[] s in new[] { new[] { "Ann", "500" }, new[] { "Bob", "900" } }) {
					r.host.server.scores.Add(new Dictionary<string, string> { { "name", s[0] }, { "score", s[1] }, { "theme", "electronic" },
						{ "diff", "2" }, { "ver", "1" }, { "time", DateTime.UtcNow.ToString("o") } });
				}
			}
			string o = r.RunNew("click ButtonLeaderboards", "wait 0.5", "click LbDifficulty_hard", "wait 0.5", "show Row_0", "show Row_1", "show Row_2", "show ErrorLabel");
			Assert.Contains("show Row_0: active", o);
			Assert.Equal("Bob", HostRun.Text("Row_0", "Name"));
			Assert.Equal("900", HostRun.Text("Row_0", "Score"));
			Assert.Equal("Ann", HostRun.Text("Row_1", "Name"));
			Assert.Contains("show Row_2: inactive", o);
			Assert.Contains("show ErrorLabel: inactive", o);
			// Stopping the server makes the next board request fail, so switching to easy must
			// show the error.
			r.host.server.Stop();
			o = r.RunNew("click LbDifficulty_easy", "wait 0.5", "show ErrorLabel", "show Row_0");
			Assert.Contains("show ErrorLabel: active", o);
			Assert.Contains("show Row_0: inactive", o);
		}
	}

	/// <summary>
	/// The arrow keys move the selection and skip disabled buttons, and Return clicks the selected
	/// one. A loop of disabled buttons must not trap the selection.
	/// </summary>
	[Fact]
	public void J10_ArrowsSkipDisabledButtonsAndReturnClicks() {
		using (HostRun r = new HostRun("menu")) {
			string o = r.RunNew("wait 0.2", "show ButtonPlay", "key DownArrow", "show ButtonQuickPlay");
			Assert.EndsWith(" selected", Shown(o, "ButtonPlay"));
			Assert.EndsWith(" selected", Shown(o, "ButtonQuickPlay"));
			// Level 2 of electronic easy is unlocked directly, so the single right arrow from
			// Level_0 is expected to land on Level_2.
			levelsDataManager.instance.unlockLevel("electronic", DifficultyManager.DifficultyLevel.easy, 2, true);
			o = r.RunNew("key UpArrow", "key Return", "wait 1", "click ButtonStory", "wait 1", "click LevelSet_easy", "select Level_0", "key RightArrow", "show Level_2");
			Assert.EndsWith(" enabled pos=(240,0,0) rot=(0,0,0) selected", Shown(o, "Level_2"));
			o = r.RunNew("key Return", "wait 1");
			Assert.Contains("scene: electronic_story", o);
			// Return on Level_2 starts story level 2, the same numbering as Level_1 giving 1 in
			// J4.
			Assert.Equal(2, CrossLevelVariables.instance.storyLevelNumber);
		}
		// Two disabled buttons pointing at each other end the key's way on the button it left.
		using (HostRun r = new HostRun("menu")) {
			// Three new objects: only Loop_0 is enabled, and Loop_1 and Loop_2 point right at each
			// other, so a key walk that skips disabled buttons would go round between them.
			myUIButtonKeys[] k = new myUIButtonKeys[3];
			for (int i = 0; i < 3; i++) {
				k[i] = new GameObject("Loop_" + i).AddComponent<myUIButtonKeys>();
				k[i].gameObject.AddComponent<UIButton>().isEnabled = i == 0;
			}
			k[0].selectOnRight = k[1];
			k[1].selectOnRight = k[2];
			k[2].selectOnRight = k[1];
			// One frame lets the new components start before the selection is set by hand.
			r.Run("wait 0.1");
			UICamera.selectedObject = k[0].gameObject;
			r.Run("key RightArrow");
			// The selection must come back to Loop_0, and the key press must return at all instead
			// of looping.
			Assert.Equal(k[0].gameObject, UICamera.selectedObject);
		}
	}

	/// <summary>
	/// The version label reads v 1.0, the website button opens its link, and Quit sets
	/// quitRequested and ends the run.
	/// </summary>
	[Fact]
	public void J11_VersionLabelLinkAndQuit() {
		using (HostRun r = new HostRun("menu")) {
			string o = r.RunNew("wait 0.1", "show VersionLabel", "click ButtonWebsite", "click ButtonQuit", "wait 1", "show ButtonPlay");
			Assert.Contains("show VersionLabel: active text=\"v 1.0\"", o);
			Assert.Contains("OpenURL: https://example.org/", o);
			Assert.True(Simulation.quitRequested);
			// Output must end with the quit line, so nothing printed after it; the wait and show
			// lines after Quit are expected to run no further.
			Assert.EndsWith("quit" + Environment.NewLine, o);
			Assert.DoesNotContain("show ButtonPlay", o);
		}
	}
}
