using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Save data: per theme and difficulty the unlocks of the theme, of story and endless and of each level
/// (with its stars and best score), and the endless bests of the day, the week and all time.
/// What was never written takes its default: the free theme (the one the store sells nothing for) is
/// open in story and endless at every difficulty with level 0 of each; the others are locked.
/// Kept encrypted in a file under persistentDataPath, and in the Steam cloud while Steam runs.
/// </summary>
public class levelsDataManager : MonoBehaviour {

	// Same numbers as the first three LeaderboardsManager.leaderboardType values (always, weekly, daily).
	public enum highScoreType {
		allTime,
		weekly,
		daily
	}

	public static levelsDataManager instance;

	public string saveFileName = "levels.dat";

	private Dictionary<string, bool> unlocks = new Dictionary<string, bool>();
	private Dictionary<string, levelData> levels = new Dictionary<string, levelData>();
	private Dictionary<string, int> bests = new Dictionary<string, int>();

	void Awake () {
		instance = this;
		LoadFromFile();
	}

	/// <summary>
	/// The list of themes the scene's availableThemesManager holds.
	/// </summary>
	public List<string> availableThemes {
		get { return availableThemesManager.instance.availableThemes; }
	}

	public int numberOfLevels {
		get { return DifficultyManager.TheInstance.currentDifficultySettings.storyLevels.Length; }
	}

	string FileName {
		get { return Path.Combine(Application.persistentDataPath, saveFileName); }
	}

	bool isFree (string theme) {
		return !ServicesManager.isThemeSold(theme);
	}

	// ---- themes and modes ----

	public List<string> getThemes () {
		return new List<string>(availableThemes);
	}

	public List<string> getUnlockedThemes () {
		List<string> unlocked = new List<string>();
		foreach (string theme in availableThemes) {
			if (isThemeUnlocked(theme)) {
				unlocked.Add(theme);
			}
		}
		return unlocked;
	}

	public bool isThemeUnlocked (string theme) {
		return getUnlock(theme, isFree(theme));
	}

	public void unlockTheme (string theme, bool unlock) {
		unlocks[theme] = unlock;
	}

	/// <summary>
	/// Opens a theme as the free one is: the theme, story and endless at every difficulty, and level 0 of each.
	/// </summary>
	public void unlockThemeContent (string theme) {
		unlockTheme(theme, true);
		foreach (DifficultyManager.DifficultyLevel d in Enum.GetValues(typeof(DifficultyManager.DifficultyLevel))) {
			unlockStoryDifficulty(theme, d, true);
			unlockEndlessDifficulty(theme, d, true);
			unlockLevel(theme, d, 0, true);
		}
	}

	public bool isStoryUnlocked (string theme) {
		return getUnlockedDifficulties(theme, false).Count > 0;
	}

	public bool isEndlessUnlocked (string theme) {
		return getUnlockedDifficulties(theme, true).Count > 0;
	}

	public bool isStoryDifficultyUnlocked (string theme, DifficultyManager.DifficultyLevel difficulty) {
		return getUnlock(theme + "/story/" + difficulty, isFree(theme));
	}

	bool isEndlessDifficultyUnlocked (string theme, DifficultyManager.DifficultyLevel difficulty) {
		return getUnlock(theme + "/endless/" + difficulty, isFree(theme));
	}

	public void unlockStoryDifficulty (string theme, DifficultyManager.DifficultyLevel difficulty, bool unlock) {
		unlocks[theme + "/story/" + difficulty] = unlock;
	}

	public void unlockEndlessDifficulty (string theme, DifficultyManager.DifficultyLevel difficulty, bool unlock) {
		unlocks[theme + "/endless/" + difficulty] = unlock;
	}

	public List<DifficultyManager.DifficultyLevel> getUnlockedDifficulties (string theme, bool endless) {
		List<DifficultyManager.DifficultyLevel> unlocked = new List<DifficultyManager.DifficultyLevel>();
		foreach (DifficultyManager.DifficultyLevel d in Enum.GetValues(typeof(DifficultyManager.DifficultyLevel))) {
			if (endless ? isEndlessDifficultyUnlocked(theme, d) : isStoryDifficultyUnlocked(theme, d)) {
				unlocked.Add(d);
			}
		}
		return unlocked;
	}

	bool getUnlock (string key, bool defaultValue) {
		bool value;
		if (unlocks.TryGetValue(key, out value)) {
			return value;
		}
		return defaultValue;
	}

	// ---- story levels ----

	string levelKey (string theme, DifficultyManager.DifficultyLevel difficulty, int level) {
		return theme + "/" + difficulty + "/" + level;
	}

	public levelData GetLevel (string theme, DifficultyManager.DifficultyLevel difficulty, int level) {
		levelData data;
		if (!levels.TryGetValue(levelKey(theme, difficulty, level), out data)) {
			data = new levelData(level == 0 && isFree(theme), 0, 0);
		}
		return data;
	}

	// The stored entry of a level, made from its default on the first write.
	levelData storedLevel (string theme, DifficultyManager.DifficultyLevel difficulty, int level) {
		string key = levelKey(theme, difficulty, level);
		if (!levels.ContainsKey(key)) {
			levels[key] = GetLevel(theme, difficulty, level);
		}
		return levels[key];
	}

	public void unlockLevel (string theme, DifficultyManager.DifficultyLevel difficulty, int level, bool unlock) {
		storedLevel(theme, difficulty, level).unlocked = unlock;
	}

	public void setStars (string theme, DifficultyManager.DifficultyLevel difficulty, int level, int stars) {
		storedLevel(theme, difficulty, level).stars = stars;
	}

	public int getScore (string theme, DifficultyManager.DifficultyLevel difficulty, int level) {
		return GetLevel(theme, difficulty, level).score;
	}

	public void setScore (string theme, DifficultyManager.DifficultyLevel difficulty, int level, int score) {
		storedLevel(theme, difficulty, level).score = score;
	}

	// ---- endless bests ----

	/// <summary>
	/// Key of a best: the all-time one has no period, the weekly one names the Monday of its week,
	/// the daily one its day; a best of another day or week is not found and reads 0.
	/// </summary>
	string bestKey (string theme, DifficultyManager.DifficultyLevel difficulty, highScoreType type) {
		DateTime today = DateTime.Now.Date;
		string key = theme + "/" + difficulty + "/" + type;
		switch (type) {
		case highScoreType.daily:
			key += "/" + today.ToString("yyyy-MM-dd");
			break;
		case highScoreType.weekly:
			key += "/" + today.AddDays(-(((int)today.DayOfWeek + 6) % 7)).ToString("yyyy-MM-dd");
			break;
		}
		return key;
	}

	public int getScore (string theme, DifficultyManager.DifficultyLevel difficulty, highScoreType type) {
		int score;
		if (bests.TryGetValue(bestKey(theme, difficulty, type), out score)) {
			return score;
		}
		return 0;
	}

	/// <summary>
	/// An endless score: it becomes the best of each table it beats. Bests of past days and weeks are dropped.
	/// </summary>
	public void setScore (string theme, DifficultyManager.DifficultyLevel difficulty, int score) {
		foreach (highScoreType type in Enum.GetValues(typeof(highScoreType))) {
			string key = bestKey(theme, difficulty, type);
			if (type != highScoreType.allTime) {
				string prefix = theme + "/" + difficulty + "/" + type + "/";
				foreach (string old in new List<string>(bests.Keys)) {
					if (old.StartsWith(prefix) && old != key) {
						bests.Remove(old);
					}
				}
			}
			if (score > getScore(theme, difficulty, type)) {
				bests[key] = score;
			}
		}
	}

	// ---- file ----

	/// <summary>
	/// Lines "unlock KEY 0|1", "level KEY UNLOCKED STARS SCORE", "best KEY SCORE", encrypted with Crypt.
	/// </summary>
	public void SaveToFile () {
		StringBuilder text = new StringBuilder();
		foreach (KeyValuePair<string, bool> u in unlocks) {
			text.AppendFormat("unlock {0} {1}\n", u.Key, u.Value ? 1 : 0);
		}
		foreach (KeyValuePair<string, levelData> l in levels) {
			text.AppendFormat("level {0} {1} {2} {3}\n", l.Key, l.Value.unlocked ? 1 : 0, l.Value.stars, l.Value.score);
		}
		foreach (KeyValuePair<string, int> b in bests) {
			text.AppendFormat("best {0} {1}\n", b.Key, b.Value);
		}
		string data = Crypt.Encrypt(text.ToString());
		Debug.Log(string.Format("Saving level data {0}", FileName));
		File.WriteAllText(FileName, data);
		if (Steamworks.activeInstance != null) {
			Steamworks.activeInstance.saveToCloud(data);
		}
	}

	/// <summary>
	/// Reads the file, or the cloud copy when there is no file; with neither, the defaults stand.
	/// </summary>
	void LoadFromFile () {
		unlocks.Clear();
		levels.Clear();
		bests.Clear();
		string data = string.Empty;
		if (File.Exists(FileName)) {
			data = File.ReadAllText(FileName);
		} else if (Steamworks.activeInstance != null) {
			data = Steamworks.activeInstance.readFromCloud();
		}
		if (string.IsNullOrEmpty(data)) {
			return;
		}
		foreach (string line in Crypt.Decrypt(data).Split('\n')) {
			string[] f = line.Split(' ');
			switch (f[0]) {
			case "unlock":
				unlocks[f[1]] = f[2] == "1";
				break;
			case "level":
				levels[f[1]] = new levelData(f[2] == "1", int.Parse(f[3]), int.Parse(f[4]));
				break;
			case "best":
				bests[f[1]] = int.Parse(f[2]);
				break;
			}
		}
	}
}
