/*
 * Tests the save file, leaderboard and Steam rules by starting the game on the menu scene through
 * HostRun and calling the game's singletons directly. A run can also be driven by script lines and
 * its printed output checked. Data writes a levels.dat into a new temp folder and returns the
 * folder for HostRun's data argument. HostRun deletes only folders it made itself, so these
 * folders stay in the temp directory after a test. Text reads a label under a widget and, as the
 * Row_2 check shows, also reaches widgets that are not active.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Rules the menu and data jobs rest on, through the game's classes as the host's scenes hold them.
/// </summary>
public class DataRulesTests {

	/// <summary>
	/// Shorthand for the difficulty every score call in these tests uses.
	/// </summary>
	const DifficultyManager.DifficultyLevel easy = DifficultyManager.DifficultyLevel.easy;

	/// <summary>
	/// Each call makes a fresh folder named by a new GUID, so tests never read each other's saves;
	/// the text is written as given, so callers encrypt it first when the game should be able to
	/// read it.
	/// </summary>
	static string Data(string saveText) {
		string dir = Path.Combine(Path.GetTempPath(), "hostrun-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "levels.dat"), saveText);
		return dir;
	}

	/// <summary>
	/// Only a direct child path under the widget is searched, and a missing widget, child or label
	/// throws rather than giving null text.
	/// </summary>
	static string Text(string obj, string child) {
		return Host.Find(obj, false).transform.Find(child).GetComponent<UILabel>().text;
	}

	/// <summary>
	/// Stale daily and weekly bests (dated 2001) sit beside current ones; only the current ones are
	/// read, and the next save drops the stale ones.
	/// </summary>
	[Fact]
	public void BestsOfAnotherDayOrWeekReadZeroAndAreDroppedOnTheNextScore() {
		// DayOfWeek counts Sunday as 0, so (day + 6) % 7 is the number of days since Monday:
		// Wednesday 3 gives 2 and Sunday 0 gives 6, so both step back to that week's Monday.
		DateTime today = DateTime.Now.Date;
		string monday = today.AddDays(-(((int)today.DayOfWeek + 6) % 7)).ToString("yyyy-MM-dd");
		// The weekly key is dated by the week's Monday and the daily key by today, which are the
		// dates the game is expected to treat as current.
		string data = Data(Crypt.Encrypt("best electronic/easy/daily/2001-01-01 700\nbest electronic/easy/weekly/2001-01-01 800\n"
			+ "best electronic/easy/allTime 900\nbest electronic/easy/daily/" + today.ToString("yyyy-MM-dd") + " 50\n"
			+ "best electronic/easy/weekly/" + monday + " 80\n"));
		using (HostRun r = new HostRun("menu", o => o.steam = false, data)) {
			levelsDataManager d = levelsDataManager.instance;
			Assert.Equal(50, d.getScore("electronic", easy, levelsDataManager.highScoreType.daily));
			Assert.Equal(80, d.getScore("electronic", easy, levelsDataManager.highScoreType.weekly));
			Assert.Equal(900, d.getScore("electronic", easy, levelsDataManager.highScoreType.allTime));
			// 60 beats today's 50 but not the week's 80 or the all-time 900, so only the daily
			// best may change; the checks after the save prove the other two were left alone.
			d.setScore("electronic", easy, 60);
			d.SaveToFile();
			Assert.Equal(60, d.getScore("electronic", easy, levelsDataManager.highScoreType.daily));
			Assert.Equal(80, d.getScore("electronic", easy, levelsDataManager.highScoreType.weekly));
			Assert.Equal(900, d.getScore("electronic", easy, levelsDataManager.highScoreType.allTime));
			// The file is decrypted again here to show that saving rewrote it without any 2001
			// key.
			Assert.DoesNotContain("2001-01-01", Crypt.Decrypt(File.ReadAllText(Path.Combine(data, "levels.dat"))));
		}
	}

	/// <summary>
	/// Without Steam, the arrows move through a window of types around the opening one. With the
	/// default options, the arrows only swap between allScores and aroundScores.
	/// </summary>
	[Fact]
	public void LeaderboardTypeWrapsWithinItsWindowWithAndWithoutSteam() {
		using (HostRun r = new HostRun("menu", o => o.steam = false)) {
			r.Run("click ButtonLeaderboards", "wait 0.5", "click LbArrowLeft");
			Assert.Equal(LeaderboardsManager.leaderboardType.daily, LeaderboardsManager.instance.typeOfLeaderboard);
			r.Run("click LbArrowRight");
			Assert.Equal(LeaderboardsManager.leaderboardType.always, LeaderboardsManager.instance.typeOfLeaderboard);
		}
		using (HostRun r = new HostRun("menu")) {
			r.Run("click ButtonLeaderboards", "wait 0.5");
			Assert.Equal(LeaderboardsManager.leaderboardType.allScores, LeaderboardsManager.instance.typeOfLeaderboard);
			r.Run("click LbArrowLeft");
			Assert.Equal(LeaderboardsManager.leaderboardType.aroundScores, LeaderboardsManager.instance.typeOfLeaderboard);
			r.Run("click LbArrowRight");
			Assert.Equal(LeaderboardsManager.leaderboardType.allScores, LeaderboardsManager.instance.typeOfLeaderboard);
		}
	}

	[Fact]
	public void AScoreLineThatIsNotANumberReadsZeroAndKeepsTheRowsAfterIt() {
		using (HostRun r = new HostRun("menu", o => o.steam = false)) {
			// The server's score list is changed only while its object is locked; J9 fills it the
			// same way.
			lock (r.host.server) {
				// "12x" is not a number; the rows carry diff "0" and are read on the easy board
				// below.
				foreach (string[] s in new[] { new[] { "Bob", "900" }, new[] { "Ann", "12x" } }) {
					r.host.server.scores.Add(new Dictionary<string, string> { { "name", s[0] }, { "score", s[1] }, { "theme", "electronic" },
						{ "diff", "0" }, { "ver", "1" }, { "time", DateTime.UtcNow.ToString("o") } });
				}
			}
			// The first wait lets the tab open, and the second lets the rows come back from the
			// server before they are read.
			r.Run("click ButtonLeaderboards", "wait 0.5", "click LbDifficulty_easy", "wait 0.5");
			Assert.Equal("Bob", Text("Row_0", "Name"));
			Assert.Equal("900", Text("Row_0", "Score"));
			Assert.Equal("Ann", Text("Row_1", "Name"));
			// The bad score shows as 0 and does not stop Ann's row or raise the error label.
			Assert.Equal("0", Text("Row_1", "Score"));
			Assert.False(Host.Find("Row_2", false).activeSelf);
			Assert.False(Host.Find("ErrorLabel", false).activeSelf);
		}
	}

	/// <summary>
	/// On Android laserdance starts locked, as J5 shows, so the first check proves the plain-text
	/// save's unlock line was not applied.
	/// </summary>
	[Fact]
	public void ASaveThatIsNotCryptTextLeavesTheDefaults() {
		// Plain text, and base64 that is not a whole cipher block (its decryption throws in Awake).
		foreach (string bad in new[] { "unlock laserdance 1\nbest electronic/easy/allTime 900\n", "QUJDRA==" }) {
			using (HostRun r = new HostRun("menu", o => o.platform = RuntimePlatform.Android, Data(bad))) {
				// The menu must still load even though reading the save failed.
				Assert.Contains("scene: menu", r.Output);
				Assert.False(levelsDataManager.instance.isThemeUnlocked("laserdance"));
				Assert.True(levelsDataManager.instance.isThemeUnlocked("electronic"));
				Assert.Equal(0, levelsDataManager.instance.getScore("electronic", easy, levelsDataManager.highScoreType.allTime));
			}
		}
	}

	/// <summary>
	/// A board is named after the theme plus a number for the difficulty (hard gives 2) for endless
	/// runs, and story mode has no board (empty name).
	/// </summary>
	[Fact]
	public void SteamBoardsAreNamedByThemeAndDifficultyAndQueueTheBestUntilFound() {
		using (HostRun r = new HostRun("menu")) {
			Steamworks s = Steamworks.activeInstance;
			Assert.Equal("minimal_2", s.getLeaderboardName("minimal", DifficultyManager.DifficultyLevel.hard, CrossLevelVariables.gameMode.endless));
			Assert.Equal("", s.getLeaderboardName("minimal", DifficultyManager.DifficultyLevel.hard, CrossLevelVariables.gameMode.story));
			// Posted before the boards are found: only the highest waits, story scores have no board.
			s.postScore(300, "laserdance", DifficultyManager.DifficultyLevel.hard, CrossLevelVariables.gameMode.endless);
			s.postScore(500, "laserdance", DifficultyManager.DifficultyLevel.hard, CrossLevelVariables.gameMode.endless);
			s.postScore(200, "laserdance", DifficultyManager.DifficultyLevel.hard, CrossLevelVariables.gameMode.endless);
			s.postScore(999, "laserdance", DifficultyManager.DifficultyLevel.hard, CrossLevelVariables.gameMode.story);
			// Two seconds give the boards time to be found. Only the 500 that was held back should
			// then be uploaded, once.
			string o = r.Run("wait 2");
			Assert.Contains("Steam score uploaded to laserdance_2: 500 ", o);
			// Counting the upload lines rules out 300 or 200 also being sent before or after 500.
			Assert.Single(Array.FindAll(o.Split('\n'), l => l.StartsWith("Steam score uploaded")));
		}
	}
}
