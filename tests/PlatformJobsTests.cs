/*
 * Checks the platform features by driving the host with script lines: the Steam leaderboard,
 * overlay pause and achievements, the game-services path used when Steam is off, encrypted save
 * data that survives a restart, and the K-key screenshot. Each test opens a HostRun on a scene and
 * feeds it commands such as key, click, wait and show. It then checks the printed text or objects
 * found through Host. Tests that span a restart give both HostRun instances the same folder from
 * HostRun.NewDataDir, so the second run reads what the first wrote.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The platform jobs: Steam (J22), game services (J23), save data (J24) and the screenshot key (J25).
/// </summary>
public class PlatformJobsTests {

	[Fact]
	public void J22_SteamBestIsPostedShownAfterRestartAndSaveComesBackFromTheCloud() {
		// One folder serves both runs, so the menu run below starts with whatever the endless run
		// stored.
		string data = HostRun.NewDataDir();
		string best;
		using (HostRun r = new HostRun("electronic_endless", o => o.difficulty = "easy", data)) {
			// The capture takes the digits of the uploaded score, and the required trailing space
			// makes the match stop at the end of the number.
			Match m = Regex.Match(r.RunNew("key Return", "wait 8"), @"Steam score uploaded to electronic_0: (\d+) ");
			Assert.True(m.Success);
			best = m.Groups[1].Value;
			// A zero upload would let the later comparison pass without any score having been
			// kept.
			Assert.NotEqual("0", best);
		}
		// Only the level file is removed, and the rest of the data folder stays for the second
		// run.
		File.Delete(Path.Combine(data, "levels.dat"));
		using (HostRun r = new HostRun("menu", o => o.difficulty = "easy", data)) {
			// Only one score was posted, so the leaderboard should fill Row_0 and leave Row_1
			// empty.
			string o = r.RunNew("click ButtonLeaderboards", "wait 1", "show Row_0", "show Row_1");
			Assert.Contains("show Row_0: active", o);
			Assert.Contains("show Row_1: inactive", o);
			Assert.Equal("Player", HostRun.Text("Row_0", "Name"));
			Assert.Equal(best, HostRun.Text("Row_0", "Score"));
			// The local best came from the cloud copy: the file was gone.
			Assert.Equal(best, Host.Find("LocalScore", false).GetComponent<UILabel>().text);
		}
	}

	[Fact]
	public void J22_SteamOverlayPausesTheRun() {
		using (HostRun r = new HostRun("electronic_endless")) {
			// Pause is checked once before the overlay key, so a pause found afterwards can only
			// come from the overlay.
			Assert.DoesNotContain("paused", r.RunNew("key Return", "wait 1", "status"));
			string o = r.RunNew("key LeftShift+Tab", "status");
			Assert.Contains("Steam overlay opened", o);
			Assert.Contains("paused", o);
		}
	}

	[Fact]
	public void J22_SteamAchievementsSetAndCleared() {
		using (HostRun r = new HostRun("menu")) {
			// The short waits give the achievement calls time to log their lines before the output
			// is read.
			string o = r.RunNew("click ButtonExtras", "wait 1", "click ButtonTestAchievements", "wait 0.1");
			Assert.Contains("Steam achievement set: endless_minimal_3", o);
			Assert.Contains("Steam achievement set: levels_m_electronic_a", o);
			Assert.DoesNotContain("cleared", o);
			// Relocking must only clear, so no new set line may appear in the output after the
			// relock.
			o = r.RunNew("click ButtonRelockAchievements", "wait 0.1");
			Assert.Contains("Steam achievement cleared: endless_minimal_3", o);
			Assert.DoesNotContain("Steam achievement set", o);
		}
	}

	[Fact]
	public void J23_ServicesLoginRatingAndAchievementsGoThroughTheStandIn() {
		// With steam off, the same buttons must reach the game-services log and never the Steam
		// one.
		using (HostRun r = new HostRun("menu", o => o.steam = false)) {
			string o = r.RunNew("click ButtonExtras", "wait 1", "click ButtonTestServices", "wait 0.1", "click ButtonTestRating", "wait 0.1",
				"click ButtonTestAchievements", "wait 0.1");
			Assert.Contains("Game services: login", o);
			Assert.Contains("Game services: rating popup shown", o);
			Assert.Contains("Game services: achievement endless_synthrock_2", o);
			Assert.DoesNotContain("Steam achievement", o);
		}
	}

	[Fact]
	public void J24_UnlocksAndScoresSurviveARestartEncrypted() {
		string data = HostRun.NewDataDir();
		string score;
		using (HostRun r = new HostRun("menu", o => o.platform = RuntimePlatform.Android, data)) {
			try {
				// The paid answer is static, so the finally block resets it even when an assert
				// fails, and tests that run later start unpaid.
				AppStore.answerPaid = true;
				string o = r.RunNew("click ButtonPlay", "wait 1", "click Theme_laserdance", "wait 0.2", "click ButtonStory", "wait 0.2",
					"click ButtonEndless", "wait 1", "click Difficulty_easy", "wait 1", "key Return", "wait 8", "status");
				// The status line names the scene, so a score taken from any other scene fails to
				// match and comes back empty.
				score = Regex.Match(o, @"status: scene=laserdance_endless .* score=(\d+) ").Groups[1].Value;
				Assert.NotEqual("0", score);
			} finally {
				AppStore.answerPaid = false;
			}
		}
		string file = File.ReadAllText(Path.Combine(data, "levels.dat"));
		// The theme name must not appear as plain text on disk, yet the decrypted text holds its
		// unlock line.
		Assert.DoesNotContain("laserdance", file);
		Assert.Contains("unlock laserdance 1", Crypt.Decrypt(file));
		using (HostRun r = new HostRun("menu", o => o.platform = RuntimePlatform.Android, data)) {
			string o = r.RunNew("click ButtonPlay", "wait 1", "click Theme_laserdance", "wait 0.2", "show ButtonStory");
			Assert.Contains("show ButtonStory: active text=\"Story\"", o);
			// The restarted run must read back the same all-time easy score that the first run
			// showed.
			Assert.Equal(int.Parse(score), levelsDataManager.instance.getScore("laserdance", DifficultyManager.DifficultyLevel.easy, levelsDataManager.highScoreType.allTime));
		}
	}

	[Fact]
	public void J25_KWritesAScreenshot() {
		// The game's Windows path is one relative file name here, in the working folder.
		string dir = Directory.GetCurrentDirectory();
		// Earlier shots are deleted first, so Assert.Single counts only the file written by this
		// run.
		foreach (string old in Directory.GetFiles(dir, "*screenshot1.png")) {
			File.Delete(old);
		}
		using (HostRun r = new HostRun("menu")) {
			// The short wait lets the menu load before K is pressed.
			r.RunNew("wait 0.1", "key K");
		}
		string[] shots = Directory.GetFiles(dir, "*screenshot1.png");
		Assert.Single(shots);
		byte[] png = File.ReadAllBytes(shots[0]);
		File.Delete(shots[0]);
		// 0x89 followed by 'P' are the first two bytes of the PNG file signature.
		Assert.Equal(0x89, png[0]);
		Assert.Equal((byte)'P', png[1]);
	}
}
