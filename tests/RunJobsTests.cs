/*
 * Exercises the running game in level scenes: the start and scoring of an endless run, steering,
 * death by falling or collision, power-ups, the rolling ball and death ray, pause and resume,
 * story victory, the demo's row limit, the online top-score list and the looks that change with
 * difficulty. Most tests open a scene with options, and some set test switches on MovePlayer such
 * as noObstaclesMode or invincibleMode. They then run script lines and read singletons such as
 * MovePlayer.TheInstance, GenerateCubes.TheInstance and UpdateScore.TheInstance. The Put helper
 * takes tiles from ObjectPool and places them at an x and row, so a test can set an obstacle or
 * pick-up just ahead of the ship.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The run's jobs (J12-J21), each through a level scene of the host driven by script lines.
/// </summary>
public class RunJobsTests {

	[Fact]
	public void J12_EndlessRunWaitsScoresPerRowAndSpeedsUpAtCheckpoints() {
		using (var r = new HostRun("electronic_endless", o => { o.difficulty = "medium"; o.steam = false; })) {
			MovePlayer mp = MovePlayer.TheInstance;
			// Without obstacles the ship lives through ten seconds of running, so score and speed
			// depend only on distance.
			mp.noObstaclesMode = true;
			r.Run("wait 3");
			GenerateCubes gc = GenerateCubes.TheInstance;
			// Before Return the game idles in attract mode at row 0, with only rowsAhead rows
			// built and the start prompt shown.
			Assert.True(mp.AttractMode);
			Assert.Equal(0, mp.Row);
			Assert.Equal(gc.rowsAhead, gc.totRows);
			Assert.True(Host.Find("PressStart", true) != null);

			string output = r.Run("key Return", "wait 10");
			DifficultySettings s = DifficultyManager.TheInstance.currentDifficultySettings;
			UpdateScore us = UpdateScore.TheInstance;
			Assert.Contains("voice_begin", output);
			Assert.True(mp.isMoving && !mp.isDead);
			Assert.True(mp.Row > 72);
			Assert.Equal(1, us.currentMultiplier);
			// Each row scores baseScore times multiplier times the difficulty's scoreMultiplier,
			// cut to an int. For example, 10 × 1 × 1.5 gives 15, so 80 rows give 1200.
			Assert.Equal(mp.Row * (int)(us.baseScore * us.currentMultiplier * s.scoreMultiplier), us.currentScore);
			// The generator keeps at least rowsAhead minus one rows built beyond the ship while it
			// moves.
			Assert.True(gc.CurrentRow - mp.Row >= gc.rowsAhead - 1);
			// Row 72 (two tunnel pieces) holds the first checkpoint.
			Assert.Equal(s.startSpeed + s.speedIncrement, mp.Speed);
		}
	}

	[Fact]
	public void J13_SteeringMovesTheColumnAndStaysWithinTheTrack() {
		using (var r = new HostRun("electronic_endless", o => { o.difficulty = "easy"; o.steam = false; })) {
			MovePlayer mp = MovePlayer.TheInstance;
			// Invincibility keeps steering into the edge from ending the run, so only position and
			// roll are measured.
			mp.invincibleMode = true;
			r.Run("wait 2", "key Return", "wait 1");
			// Held left: the ship moves a column or more and rolls toward that side.
			Input.SetAxis("Horizontal", -1);
			r.Run("wait 0.5");
			Assert.True(mp.Column < 4);
			// While steering, the ship's child SteerShip holds a roll of exactly 15 degrees.
			Assert.Equal(15f, mp.GetComponentInChildren<SteerShip>().CurrentAngle);
			Input.SetAxis("Horizontal", 0);
			// A touch on the right half of the screen steers right.
			r.Run("touch 1200 200 1");
			Assert.True(mp.Column > 4);
			r.Run("axis Horizontal 1 5");
			// Five seconds of full right leave the ship at x 5 and no further, the farthest it can
			// go on this track.
			Assert.Equal(5f, mp.transform.localPosition.x);
			r.Run("wait 1");
			// Once input stops, the roll eases back to level within a second.
			Assert.Equal(0f, mp.GetComponentInChildren<SteerShip>().CurrentAngle);
		}
	}

	[Fact]
	public void J14_FallingOffEndsAnEndlessRunAndSavesTheHighScore() {
		using (var r = new HostRun("electronic_endless", o => { o.difficulty = "easy"; o.platform = RuntimePlatform.Android; })) {
			// Holding left for 1.5 seconds takes the ship past the left edge, so it dies by
			// falling rather than by collision.
			r.Run("wait 2", "key Return", "wait 0.5", "axis Horizontal -1 1.5");
			MovePlayer mp = MovePlayer.TheInstance;
			Assert.True(mp.isDead);
			Assert.Equal(MovePlayer.deadBy.falling, mp.causeOfDeath);
			int score = UpdateScore.TheInstance.currentScore;
			Assert.True(score > 0);
			// The same score is expected as the all-time, weekly and daily best for easy
			// electronic.
			Assert.Equal(score, levelsDataManager.instance.getScore("electronic", DifficultyManager.DifficultyLevel.easy, levelsDataManager.highScoreType.allTime));
			Assert.Equal(score, levelsDataManager.instance.getScore("electronic", DifficultyManager.DifficultyLevel.easy, levelsDataManager.highScoreType.weekly));
			Assert.Equal(score, levelsDataManager.instance.getScore("electronic", DifficultyManager.DifficultyLevel.easy, levelsDataManager.highScoreType.daily));
			// The eight seconds cover the local scores screen and the return to attract mode. The
			// game then restarts on its own with the ship alive again.
			r.Run("wait 8");
			Assert.True(Host.Find("LocalScoresScreen", true) != null);
			Assert.Equal(score.ToString(), Host.Find("AllTimeScore", true).GetComponent<UILabel>().text);
			Assert.True(mp.AttractMode && !mp.isDead);
		}
	}

	[Fact]
	public void J14_StoryCrashCostsAShipAndTheLastShowsGameOver() {
		// Story level 9 runs with a ship count, unlike the endless runs above.
		using (var r = new HostRun("electronic_story", o => { o.difficulty = "easy"; o.level = 9; o.steam = false; })) {
			r.Run("wait 2", "key Return", "wait 0.5");
			// The obstacle sits at x 0, in the middle of the track where the ship runs, four rows
			// ahead of it.
			Put("ObstacleTile", 0, MovePlayer.TheInstance.Row + 4);
			r.Run("wait 1");
			Assert.True(MovePlayer.TheInstance.isDead);
			Assert.Equal(MovePlayer.deadBy.collision, MovePlayer.TheInstance.causeOfDeath);
			Assert.Equal(2, UpdateScore.TheInstance.shipsLeft);
			// One crash with ships still left must not end the level.
			Assert.True(Host.Find("GameOverScreen", true) == null);
			// Thirty seconds of holding left take the ship off the edge on each restart until the
			// ships run out. The count stops at 1 with the level ended and the game-over screen
			// up.
			r.Run("axis Horizontal -1 30");
			Assert.Equal(1, UpdateScore.TheInstance.shipsLeft);
			Assert.True(MovePlayer.TheInstance.levelEnded);
			Assert.True(Host.Find("GameOverScreen", true) != null);
		}
	}

	[Fact]
	public void J15_PowerUpsPickedUpDoTheirEffectUntilTheyRunOut() {
		using (var r = new HostRun("electronic_endless", o => { o.difficulty = "easy"; o.steam = false; })) {
			MovePlayer mp = MovePlayer.TheInstance;
			mp.noObstaclesMode = true;
			r.Run("wait 2", "key Return", "wait 1");
			int row = mp.Row;
			// Three pick-ups go in the ship's path at 5, 10 and 15 rows ahead. Each one's type is
			// set by hand after it leaves the pool.
			Put("PowerUpTile", 0, row + 5).GetComponent<CubeFastAccessors>().powerUpScript.setType(PowerUpTrigger.powerUpType.shield);
			Put("PowerUpTile", 0, row + 10).GetComponent<CubeFastAccessors>().powerUpScript.setType(PowerUpTrigger.powerUpType.scoreMultiplier);
			Put("PowerUpTile", 0, row + 15).GetComponent<CubeFastAccessors>().powerUpScript.setType(PowerUpTrigger.powerUpType.addLife);
			string output = r.Run("wait 3", "status");
			Assert.Contains("pu_shield", output);
			Assert.Contains("powerups=Shield", output);
			Assert.True(Host.Find("ShieldCountdown", false).GetComponent<UISprite>().enabled);
			// The multiplier pick-up doubles the starting 1 to 2, and the life pick-up brings the
			// ships to 4.
			Assert.Equal(2, UpdateScore.TheInstance.currentMultiplier);
			Assert.Equal(4, UpdateScore.TheInstance.shipsLeft);
			// The shield lasts 240 rows.
			r.Run("wait 30");
			Assert.False(mp.powerUpShield.isActiveOrDissolving);
			Assert.False(Host.Find("ShieldCountdown", false).GetComponent<UISprite>().enabled);
			// A bullet flies along its own forward, however it is turned.
			GameObject bullet = ObjectPool.instance.GetObjectForType("Bullet", false);
			bullet.transform.position = mp.transform.position;
			// A turn of 90 degrees about y points the bullet's forward along +x, across the track.
			bullet.transform.rotation = Quaternion.Euler(0, 90, 0);
			r.Run("wait 0.1");
			// After 0.1 seconds the bullet must have moved 3 to 5 units sideways, not down the
			// track.
			Assert.InRange(bullet.transform.position.x - mp.transform.position.x, 3f, 5f);
		}
	}

	/// <summary>
	/// A tile from the run's pool put in place on the track, as the generator does.
	/// </summary>
	static GameObject Put(string tile, float x, int row) {
		GameObject go = ObjectPool.instance.GetObjectForType(tile, false);
		// Under groundParent, the local x is the column offset and the local z is the row number,
		// as for generated tiles.
		go.transform.parent = GenerateCubes.TheInstance.groundParent.transform;
		go.transform.localPosition = new Vector3(x, 0, row);
		return go;
	}

	[Fact]
	public void J16_RollingBallBouncesAndDeathRayWarnsThenFires() {
		using (var r = new HostRun("electronic_endless", o => { o.difficulty = "easy"; o.steam = false; })) {
			MovePlayer mp = MovePlayer.TheInstance;
			mp.noObstaclesMode = true;
			r.Run("wait 2");
			// The ball is placed while the game is still in attract mode, so the ship cannot reach
			// it.
			Transform ball = Put("RollingBallTile", 0, 12).GetComponentInChildren<RollingBall>().transform;
			float max = 0, last = 0;
			for (int i = 0; i < 40; i++) {
				r.Run("wait 0.1");
				last = ball.position.x;
				max = Mathf.Max(max, last);
			}
			// Over four seconds the ball reaches about x 4.35 at the right side, then heads back
			// below 3, which shows it bounced.
			Assert.InRange(max, 4.3f, 4.4f);
			Assert.True(last < 3);

			r.Run("key Return", "wait 1");
			// The ray is set three rows ahead of a ship that is already running.
			Put("DeathRayTile", 0, mp.Row + 3);
			r.Run("wait 1");
			// During the first second only the warning shows. Four seconds later the warning has
			// gone and the beam is up.
			Assert.True(Host.Find("Warning4", true) != null);
			Assert.True(Host.Find("DeathRayBeam", true) == null);
			r.Run("wait 4");
			Assert.True(Host.Find("Warning4", true) == null);
			GameObject beam = Host.Find("DeathRayBeam", true);
			Assert.Equal(0f, beam.transform.localPosition.x);
			// The beam hangs from the camera at local x 0, so it stays in view of the ship.
			Assert.Equal(Camera.main.transform, beam.transform.parent);
			// It kills the ship in its column, and the quick restart takes it back.
			Assert.True(mp.isDead);
			Assert.Equal(MovePlayer.deadBy.collision, mp.causeOfDeath);
			// Two seconds after death, the quick restart has removed the beam and put the ship
			// back in attract mode.
			r.Run("wait 2");
			Assert.True(Host.Find("DeathRayBeam", true) == null);
			Assert.True(mp.AttractMode && !mp.isDead);
		}
	}

	[Fact]
	public void J17_EscapePausesResumeCountsDownAndBackGoesToTheMenu() {
		using (var r = new HostRun("electronic_endless", o => { o.difficulty = "easy"; o.steam = false; })) {
			MovePlayer mp = MovePlayer.TheInstance;
			mp.noObstaclesMode = true;
			r.Run("wait 2", "key Return", "wait 1", "key Escape");
			int row = mp.Row;
			r.Run("wait 1");
			Assert.True(mp.IsPaused);
			// Pause stops game time, so the row recorded at Escape stays the same through the
			// wait.
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal(row, mp.Row);
			Assert.True(Host.Find("PauseMenu", true) != null);

			// The output length marks where this part starts, so only the voice lines printed
			// after Resume are checked.
			int start = r.Output.Length;
			r.Run("click Resume", "wait 1.5");
			Assert.False(mp.IsPaused);
			Assert.Equal(row, mp.Row);
			// After 1.5 seconds of countdown the ship has not moved, and the sprite shows frame
			// 2a.
			Assert.Equal("2a", mp.countdownSprite.spriteName);
			r.Run("wait 2");
			string said = r.Output.Substring(start);
			Assert.True(said.IndexOf("count_3") < said.IndexOf("count_2") && said.IndexOf("count_2") < said.IndexOf("count_1"));
			// Once the countdown ends, game time runs at full speed and the ship moves on from the
			// paused row.
			Assert.Equal(1f, Time.timeScale);
			Assert.True(mp.Row > row);

			// A touch at the top of the screen pauses too.
			r.Run("touch 640 700 0.1");
			Assert.True(mp.IsPaused);
			r.Run("click PauseMenuBack", "wait 1");
			// Back from pause loads the menu scene and opens it on the endless tab.
			Assert.Equal("menu", r.host.sceneName);
			Assert.True(Host.Find("TabEndless", true) != null);
		}
	}

	[Fact]
	public void J18_FinishingAStoryLevelShowsVictorySavesStarsAndUnlocksTheNext() {
		using (var r = new HostRun("electronic_story", o => { o.difficulty = "easy"; o.level = 0; o.steam = false; })) {
			// Flawless: both multiplier tiles (column 4, then one step right for column 5) and no crash.
			r.Run("wait 2", "key Return", "wait 4.5", "axis Horizontal 1 0.18", "wait 10");
			MovePlayer mp = MovePlayer.TheInstance;
			int score = UpdateScore.TheInstance.currentScore;
			starsManager stars = Host.Find("VictoryScreen", true).GetComponent<starsManager>();
			Assert.Equal(MovePlayer.deadBy.victory, mp.causeOfDeath);
			// A score equal to the level's maximum gives 4 stars, which is the highest rank the
			// victory screen shows.
			Assert.Equal(GenerateCubes.TheInstance.currentLevelMaxScore, score);
			Assert.Equal(4, stars.stars);
			Assert.Equal(mp.Stars, stars.stars);
			Assert.Equal(score.ToString(), Host.Find("VictoryScore", true).GetComponent<UILabel>().text);
			levelsDataManager data = levelsDataManager.instance;
			// The story score is stored under level index 0, and finishing level 0 unlocks level
			// 1.
			Assert.Equal(score, data.getScore("electronic", DifficultyManager.DifficultyLevel.easy, 0));
			Assert.Equal(mp.Stars, data.GetLevel("electronic", DifficultyManager.DifficultyLevel.easy, 0).stars);
			Assert.True(data.GetLevel("electronic", DifficultyManager.DifficultyLevel.easy, 1).unlocked);

			string output = r.Run("click NextLevel", "wait 1");
			Assert.Equal(1, CrossLevelVariables.instance.storyLevelNumber);
			// Next Level moves the story number to 1 and reloads the same story scene, and the
			// output ends with that scene line.
			Assert.EndsWith("scene: electronic_story\n", output.Replace("\r", ""));
		}
	}

	[Fact]
	public void J19_DemoRunShowsTheWatermarkAndEndsAtItsRowLimit() {
		using (var r = new HostRun("menu", o => { o.platform = RuntimePlatform.Android; })) {
			// AppStore.answerPaid is false by default, so choosing laserdance on Android starts
			// the endless run in demo mode.
			r.Run("click ButtonPlay", "wait 1", "click Theme_laserdance", "wait 0.2", "click ButtonEndless", "wait 1");
			Assert.Equal("laserdance_endless", r.host.sceneName);
			Assert.True(CrossLevelVariables.instance.demoMode);
			Assert.True(Host.Find("DemoWatermark", true) != null);
			MovePlayer.TheInstance.noObstaclesMode = true;
			// In demo mode the pause menu shows Restart greyed out and disabled.
			Assert.Contains("show Restart: active text=\"Restart\" color=(0.5,0.5,0.5,1) disabled", r.RunNew("key Return", "wait 2", "key Escape", "show Restart"));
			// Forty-five seconds are enough to reach the demo's row limit. The ship then dies by
			// falling between rows 300 and 303.
			r.Run("click Resume", "wait 45");
			Assert.True(GenerateCubes.TheInstance.endOfDemo);
			Assert.Equal(MovePlayer.deadBy.falling, MovePlayer.TheInstance.causeOfDeath);
			Assert.InRange(MovePlayer.TheInstance.diedAt, 300, 303);
			Assert.True(Host.Find("EndOfDemoScreen", true) != null);
			// A free theme chosen through the quick-play panel leaves demo mode.
			r.Run("click EndOfDemoMenu", "wait 2", "click ButtonEndlessBack", "wait 1", "click ButtonThemesBack", "wait 1", "click ButtonQuickPlay", "wait 1",
				"set QuickThemePopup electronic", "click QuickEndless", "wait 1", "click QuickDifficulty_easy", "click QuickStart", "wait 1");
			Assert.Equal("electronic_endless", r.host.sceneName);
			Assert.False(CrossLevelVariables.instance.demoMode);
		}
	}

	[Fact]
	public void J20_OnlineTopScoresAskForANameAndSendTheScore() {
		using (var r = new HostRun("electronic_endless", o => { o.difficulty = "easy"; o.steam = false; })) {
			// A score of 30 under the name Bob goes straight to the host's score server, so the
			// list has an entry to beat.
			new System.Net.Http.HttpClient().GetStringAsync(r.host.scoreServerUrl + "submit?name=Bob&score=30&diff=0&ver=1&theme=electronic").Wait();
			r.Run("wait 2");
			Assert.Equal("Bob", Host.Find("TopScoreRow1", true).transform.Find("Name").GetComponent<UILabel>().text);
			r.Run("key Return", "wait 0.5", "axis Horizontal -1 1.5", "wait 2");
			int score = UpdateScore.TheInstance.currentScore;
			// The run's score tops 30, so the game asks for a name before anything else.
			Assert.True(score > 30);
			Assert.True(Host.Find("EnterNameWindow", true) != null);
			r.Run("set NameInput Ann", "click EnterNameOk", "wait 8");
			// The server must hold the typed name with the exact score. Only one stats record is
			// kept for the run.
			Assert.Contains(r.host.server.scores, s => s["name"] == "Ann" && s["score"] == score.ToString());
			Assert.Single(r.host.server.stats);
			Assert.True(MovePlayer.TheInstance.AttractMode);
			// After the return to attract mode, the refreshed list shows Ann at the top.
			Assert.Equal("Ann", Host.Find("TopScoreRow1", true).transform.Find("Name").GetComponent<UILabel>().text);
		}
	}

	[Fact]
	public void J21_TunnelGroundObstacleLaserAndToroidLooksFollowTheDifficulty() {
		AssertLooks("easy", "(0,1,0.5,1)", "gradient_normal laser_a laser_a");
		// Extreme must switch the first laser texture and the toroid colour, while the second
		// laser texture stays laser_a.
		AssertLooks("extreme", "(1,0,0.3,1)", "gradient_extreme laser_c laser_a");
		// A toroid fades in as the ship closes from 20 rows to 10.
		using (var r = new HostRun("electronic_endless", o => { o.difficulty = "easy"; o.steam = false; })) {
			MovePlayer.TheInstance.noObstaclesMode = true;
			r.Run("wait 1", "key Return", "wait 3");
			Object[] near = System.Array.FindAll(Object.FindObjectsOfType(typeof(FadeInToroide)),
				t => Mathf.Abs(((FadeInToroide)t).transform.position.z - MovePlayer.TheInstance.transform.position.z - 15) < 5);
			Assert.InRange(((FadeInToroide)Assert.Single(near)).renderer.material.GetFloat("_Alpha"), 0.1f, 0.9f);
		}
	}

	/// <summary>
	/// Checks that a difficulty's name shows up in the tunnel, ground and block material and
	/// texture names printed by show. The trailing space ends each texture match at the difficulty
	/// name.
	/// </summary>
	static void AssertLooks(string difficulty, string toroidColor, string gradientAndLasers) {
		using (var r = new HostRun("electronic_endless", o => { o.difficulty = difficulty; o.steam = false; })) {
			string shown = r.RunNew("wait 2", "show Background", "show Tile", "show Block", "show Toroide");
			Assert.Contains("show Background: active material=electronic_background texture=tunnel_" + difficulty + " ", shown);
			Assert.Contains("show Tile: active material=electronic_groundA_" + difficulty + " texture=ground_" + difficulty + " ", shown);
			Assert.Contains("show Block: active material=obstacle1_" + difficulty + " texture=obstacle_" + difficulty + " ", shown);
			Assert.Contains("texture=tunnel_" + difficulty + " color=" + toroidColor, shown);
			// The ground's gradient and the lasers' textures are not the main texture that show prints.
			Material ground = Host.Find("Tile", true).renderer.sharedMaterial;
			Material lasers = Host.Find("Lasers", true).renderer.sharedMaterial;
			Assert.Equal(gradientAndLasers, ground.GetTexture("_Gradient").name + " "
				+ lasers.GetTexture("_L1").name + " " + lasers.GetTexture("_L3").name);
		}
	}
}
