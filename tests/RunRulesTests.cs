/*
 * Checks the rules behind the run tests by calling the game's classes inside a level scene. It
 * covers how a pattern text becomes tiles and when it is mirrored, a moving platform's range, the
 * maximum-score count, star shares, PowerUpHandler timing, multiplier limits and when the name
 * prompt is skipped. The Endless helper replaces the difficulty's pattern list with one text asset
 * named test, so the rows are known. TileAt then finds the tile built at a given x and row. Each
 * test opens its own HostRun and disposes it when done.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Rules the run jobs rest on, through the game's own classes in a level scene: pattern reading and
/// mirroring, moving obstacles' bounds, the maximum score and stars, power-up run-out, multiplier cap.
/// </summary>
public class RunRulesTests {

	// Nine rows with blank lines and padding between them; the first row is not symmetric.
	const string pattern = "301111112\r\n\r\n  111111111\n111111111\n\n111111111\n111111111\n111111111\n111111111\n111111111\n111111111\n";

	/// <summary>
	/// The pattern list is replaced before the caller's first Run, so rows built from then on come
	/// from this one text.
	/// </summary>
	static HostRun Endless(string first) {
		HostRun r = new HostRun("electronic_endless", o => { o.difficulty = "easy"; o.steam = false; });
		TextAsset asset = new TextAsset(first);
		asset.name = "test";
		DifficultyManager.TheInstance.currentDifficultySettings.patterns = new TextAsset[] { asset };
		return r;
	}

	static GameObject TileAt(float x, int row) {
		// The x must match exactly and the z is cut to an int. If no tile is at that spot, null is
		// returned.
		foreach (PositionCube p in GenerateCubes.TheInstance.groundParent.GetComponentsInChildren<PositionCube>()) {
			if (p.transform.localPosition.x == x && (int)p.transform.localPosition.z == row) {
				return p.gameObject;
			}
		}
		return null;
	}

	[Fact]
	public void PatternRowsAreReadInOrderAndMirroredOnOddStartsWhenTilesFlip() {
		using (HostRun r = Endless(pattern)) {
			// With both switches on, the copy starting at row 10 stays as written, and the next
			// copy, 9 rows later at row 19, is mirrored.
			DifficultyManager.TheInstance.flipOddTiles = true;
			DifficultyManager.TheInstance.canInvertPatterns = true;
			r.Run("wait 3");
			GenerateCubes gc = GenerateCubes.TheInstance;
			GenerateCubes.PatternInfos first = gc.getPatterInfosAtRow(10);
			Assert.Equal("test", first.Name);
			Assert.Equal(9, first.Length);
			Assert.False(first.Inverted);

			// The asserts map the first row's 3, 0 and 2 to a rolling ball at -4, a hole at -3 and
			// an obstacle at 4. In the mirrored copy each of these sits at the opposite x.
			Assert.Equal("RollingBallTile", TileAt(-4, 10).name);
			Assert.Equal("HoleTile", TileAt(-3, 10).name);
			Assert.Equal("ObstacleTile", TileAt(4, 10).name);
			// Mirroring also reverses the ball's speed, from positive to negative.
			Assert.True(TileAt(-4, 10).GetComponentInChildren<RollingBall>().speed > 0);
			Assert.Equal("RollingBallTile", TileAt(4, 19).name);
			Assert.Equal("HoleTile", TileAt(3, 19).name);
			Assert.Equal("ObstacleTile", TileAt(-4, 19).name);
			Assert.True(TileAt(4, 19).GetComponentInChildren<RollingBall>().speed < 0);

			// Checkerboard by tile index: row 11 column 1 is tile 100, column 2 tile 101.
			Assert.Equal(0f, TileAt(-3, 11).transform.localRotation.eulerAngles.y, 3);
			Assert.Equal(90f, TileAt(-2, 11).transform.localRotation.eulerAngles.y, 3);
		}
	}

	[Fact]
	public void MovingPlatformSweepsBetweenTheHolesOfItsRow() {
		// Three 4 cells in a row give a platform with two of its three extensions active, with
		// holes on either side.
		using (HostRun r = Endless("200044400\n111111111\n")) {
			// Turning off inversion keeps the platform row as written, so its holes stay in place.
			DifficultyManager.TheInstance.canInvertPatterns = false;
			// Five empty rows at the start put the platform row at row 5.
			GenerateCubes.TheInstance.emptyRowsAtStart = 5;
			r.Run("wait 1");
			MovingPlatform platform = TileAt(0, 5).GetComponentInChildren<MovingPlatform>();
			Assert.Equal(new bool[] { true, true, false }, Array.ConvertAll(platform.extensions, e => e.activeSelf));
			float min = 0, max = 0;
			for (int i = 0; i < 100; i++) {
				r.Run("wait 0.1");
				min = Mathf.Min(min, platform.transform.position.x);
				max = Mathf.Max(max, platform.transform.position.x);
			}
			// Its left end goes from the first hole to where its right end meets the row's edge.
			Assert.InRange(min, -3.1f, -2.9f);
			Assert.InRange(max, 1.9f, 2.1f);
		}
	}

	[Fact]
	public void MaxScoreCountsEveryMultiplierUpToTheCap() {
		using (HostRun r = new HostRun("electronic_story", o => { o.difficulty = "medium"; o.level = 0; o.steam = false; })) {
			DifficultySettings s = DifficultyManager.TheInstance.currentDifficultySettings;
			string[] rows = { "111111111", "111171111", "111111111", "711111117", "711111111", "111711111", "111117111", "111111711" };
			// Per row 10 x multiplier x 1.5 from row 1: one lead-in row and one row at 1, then 2, 2, 3, 4, 5, 5, 5.
			Assert.Equal(15 * 2 + 30 * 2 + 45 + 60 + 75 * 3, s.getMaxScore(rows, 2));
		}
	}

	[Fact]
	public void StarsFollowTheShareOfTheLevelsMaximumScore() {
		using (HostRun r = new HostRun("electronic_story", o => { o.difficulty = "easy"; o.level = 9; o.steam = false; })) {
			MovePlayer mp = MovePlayer.TheInstance;
			mp.noObstaclesMode = true;
			r.Run("wait 2", "key Return", "wait 4");
			int score = UpdateScore.TheInstance.currentScore;
			// At least 200 points make the forced shares fine-grained enough; for example, 200 /
			// 0.72 gives a maximum of 277, a share of about 0.722.
			Assert.True(score >= 200);
			float[] shares = { 1, 0.72f, 0.68f, 0.42f, 0.38f };
			int[] stars = { 4, 3, 2, 2, 1 };
			for (int i = 0; i < shares.Length; i++) {
				GenerateCubes.TheInstance.currentLevelMaxScore = (int)(score / shares[i]);
				// levelCompleted works out the stars again for each maximum, which places the
				// 3-star line between 0.68 and 0.72 and the 2-star line between 0.38 and 0.42.
				mp.levelCompleted(0);
				Assert.Equal(stars[i], mp.Stars);
			}

			r.Run("wait 1");
			starsManager sm = Host.Find("VictoryScreen", true).GetComponent<starsManager>();
			VictoryStar star = sm.starSprites[0];
			sm.stars = 2;
			// Two stars light the first two sprites and leave the third unlit. Four stars turn all
			// three platinum.
			Assert.Equal(new Color[] { star.litColor, star.litColor, star.unlitColor }, Array.ConvertAll(sm.starSprites, v => v.GetComponent<UISprite>().color));
			sm.stars = 4;
			Assert.Equal(new Color[] { star.platinumColor, star.platinumColor, star.platinumColor }, Array.ConvertAll(sm.starSprites, v => v.GetComponent<UISprite>().color));
		}
	}

	[Fact]
	public void PowerUpRunsOutOnceInSecondsOrRowsAndIgnoresARepeatUnlessRestartable() {
		using (HostRun r = new HostRun("electronic_endless", o => { o.difficulty = "easy"; o.steam = false; })) {
			r.Run("wait 1");
			// The start speed of 8 is what turns the 16 rows below into 2 seconds.
			Assert.Equal(8f, MovePlayer.TheInstance.Speed);
			UISprite sprite = Host.Find("LaserCountdown", false).GetComponent<UISprite>();
			int on = 0, off = 0;
			PowerUpHandler seconds = new PowerUpHandler(3, sprite, false, null, false);
			seconds.Activated += (s, e) => on++;
			seconds.Deactivated += (s, e) => off++;
			float t = Time.time;
			seconds.Activate();
			Assert.False(seconds.checkElapsedAndUpdateCountdown(t + 1.5f));
			// Halfway through 3 seconds, the countdown sprite's alpha is 0.5.
			Assert.Equal(0.5f, sprite.alpha, 3);
			r.Run("wait 1");
			seconds.Activate();
			// The second Activate is ignored, so the power-up still runs out at t plus 3. It
			// reports true only once, and the later check returns false.
			Assert.True(seconds.checkElapsedAndUpdateCountdown(t + 3));
			Assert.False(seconds.checkElapsedAndUpdateCountdown(t + 4));
			Assert.False(sprite.enabled);
			Assert.Equal(1, on);
			// Each event fired exactly once, despite the repeat Activate.
			Assert.Equal(1, off);

			// 16 rows at speed 8 take 2 seconds; a restartable one starts over when picked up again.
			PowerUpHandler rows = new PowerUpHandler(16, null, true, null, true);
			rows.Activate();
			Assert.False(rows.checkElapsedAndUpdateCountdown(t + 1.5f));
			r.Run("wait 1");
			t = Time.time;
			// Activating it again restarts the count from the new t, so it has not run out at 1.9
			// seconds and has at 2.1.
			rows.Activate();
			Assert.False(rows.checkElapsedAndUpdateCountdown(t + 1.9f));
			Assert.True(rows.checkElapsedAndUpdateCountdown(t + 2.1f));
			Assert.False(rows.isActiveOrDissolving);
		}
	}

	[Fact]
	public void MultiplierStopsAtItsCapAndAtOne() {
		using (HostRun r = new HostRun("electronic_endless", o => { o.difficulty = "easy"; o.steam = false; })) {
			MovePlayer.TheInstance.noObstaclesMode = true;
			r.Run("wait 2", "key Return", "wait 1");
			UpdateScore us = UpdateScore.TheInstance;
			// One more call than the cap tries to go past it. The short waits let each change
			// settle.
			for (int i = 0; i < us.maxMultiplier + 1; i++) {
				us.increaseMultiplier(MovePlayer.TheInstance.Row + 1);
				r.Run("wait 0.3");
			}
			Assert.Equal(us.maxMultiplier, us.currentMultiplier);
			Assert.Equal("X5sec", us.multiplierSprite.spriteName);
			us.decreaseMultiplier(0);
			// One step down from the cap shows multiplier texture 3.
			Assert.Equal(us.multiplierTextures[3], us.multiplierMaterial.GetTexture("_MainTex"));
			for (int i = 0; i < us.maxMultiplier; i++) {
				us.decreaseMultiplier(0);
			}
			Assert.Equal(1, us.currentMultiplier);
			// Extra decreases stop at 1, and the multiplier sprite is hidden.
			Assert.False(us.multiplierSprite.enabled);
		}
	}

	[Fact]
	public void NoNameIsAskedBelowTheListOrWithoutTheServer() {
		// The same run is checked once with the score server up and once with it stopped.
		foreach (bool serverDown in new bool[] { false, true }) {
			using (HostRun r = new HostRun("electronic_endless", o => { o.difficulty = "easy"; o.steam = false; })) {
				for (int i = 0; i < 10; i++) {
					// Ten scores of 1000 fill the list, so its lowest entry is 1000 whenever the
					// server answers.
					new System.Net.Http.HttpClient().GetStringAsync(r.host.scoreServerUrl + "submit?name=Bob&score=1000&diff=0&ver=1&theme=electronic").Wait();
				}
				if (serverDown) {
					r.host.server.Stop();
				}
				r.Run("wait 2");
				// With the server down, no list arrives, the minimum stays 0 and an error is
				// shown.
				Assert.Equal(serverDown ? 0 : 1000, UpdateScore.TheInstance.minTopScore);
				Assert.Equal(serverDown, Host.Find("TopScoresError", true) != null);
				r.Run("key Return", "wait 0.5", "axis Horizontal -1 1.5");
				Assert.True(MovePlayer.TheInstance.isDead);
				// A score from 1 to 999 falls below the list, so no name is asked.
				Assert.InRange(UpdateScore.TheInstance.currentScore, 1, 999);
				string output = r.Run("wait 8", "status");
				Assert.False(Host.Find("EnterNameWindow", false).activeSelf);
				// The output is added to the failure message to show which case failed.
				Assert.True(MovePlayer.TheInstance.AttractMode, serverDown + output);
			}
		}
	}
}
