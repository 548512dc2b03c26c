/*
 * Builds the run scene for one theme by creating every object in the run and setting the fields
 * its scripts read. Build goes in this order: persistent objects, the audio objects, the
 * difficulty manager, camera and tunnel looks, the UI, scoring, the track generator and its death
 * ray warnings, and finally the player. The theme picks materials and ground texture names. The
 * story flag only goes to LevelUI. The helpers below load text assets, materials and meshes from
 * Resources, and each per-difficulty table is indexed 0 to 3.
 */
using System.Collections.Generic;
using UnityEngine;
using static SceneKit;

/// <summary>
/// The run scenes THEME_endless and THEME_story: the objects, field values and wiring the scene
/// holds. Tile, checkpoint, tunnel and ship templates are in LevelPrefabs.
/// </summary>
public static class LevelScene {

	// Layers of the run (the numbers the scripts compare).
	public const int obstacleLayer = 8, playerLayer = 9, platformLayer = 11, holeLayer = 12,
		ghostBlockLayer = 13, shieldLayer = 18;

	public static void Build(Host host, string theme, bool story) {
		Persistent(host);

		// The materials are made once here and then shared by many components below. The
		// analyzers, the difficulty looks and the lasers all write to these same Material objects.
		LevelMaterials mats = new LevelMaterials(theme, host);
		GameObject prefabs = Prefabs();

		// Sound first: Voices, mixer and music are looked up by the others' Start.
		GameObject music = Obj("Music");
		Audio(music, Clip("Run/waiting"), true);
		Add<SoundtrackManager>(music);
		Add<SpectrumAnalyzer>(music).affectedMaterial = mats.tunnelLines;
		SpectrumAnalyzerMultiMaterial multi = Add<SpectrumAnalyzerMultiMaterial>(music);
		multi.affectedMaterials = mats.tunnel;
		ScaleMaterialFromAnalyzer scale = Add<ScaleMaterialFromAnalyzer>(music);
		scale.materialToScale = mats.toroide;
		scale.scaleProperty = "_Scale";
		scale.scaleMultiplier = 0.5f;

		GameObject mixer = Obj("SoundMixer");
		Audio(mixer);
		Add<SoundMixer>(mixer);

		GameObject rayAudio = Obj("DeathRayAudio");
		Audio(rayAudio);
		Add<DeathRayAudioManager>(rayAudio);

		Voices(Obj("Voices"));

		Add<GarbageCollectManager>(Obj("GarbageCollect")).frameFreq = 600;

		// Must run before the looks loop below, which makes one SetExtremeGradient for each entry
		// in dm.settings.
		DifficultyManager dm = Difficulties(theme, mats);

		// The camera follows the ship from behind and above.
		GameObject cam = Obj("Main Camera");
		cam.tag = "MainCamera";
		// This pose is set while the camera is still unparented. Assigning transform.parent later
		// keeps the world pose, so this is where the view starts.
		cam.transform.localPosition = new Vector3(0, 3, -4);
		cam.transform.localRotation = Quaternion.Euler(20, 0, 0);
		Camera camera = Add<Camera>(cam);
		camera.fieldOfView = 60;

		// Tunnel looks from the difficulty.
		GameObject looks = Obj("Looks");
		Add<SetCylinderColorFromDifficulty>(looks).toroideMaterial = mats.toroide;
		Add<SetTunnelTextureFromDifficulty>(looks).toroideMaterial = mats.toroide;
		Add<setToroideColorFromDifficulty>(looks).toroideMaterial = mats.toroide;
		// Each difficulty's ground materials take the gradient of the difficulty played.
		foreach (DifficultySettings ds in dm.settings) {
			// Each gradient component gets the two ground materials of one difficulty, so both
			// properties arrays have length two, one entry per material.
			SetExtremeGradient grad = Add<SetExtremeGradient>(looks);
			grad.materialsToSet = ds.groundMaterials;
			grad.textureProperties = new string[] { "_Gradient", "_Gradient" };
			grad.musicProperties = new string[] { "_Cycle", "_Cycle" };
			grad.normalGradient = Tex("Run/gradient_normal");
			grad.extremeGradient = Tex("Run/gradient_extreme");
		}
		SetTextureFromDifficulty texd = Add<SetTextureFromDifficulty>(looks);
		texd.materialsToSet = new Material[] { mats.background };
		texd.textureProperties = new string[] { "_MainTex" };
		texd.easyTextures = new Texture2D[] { Tex("Run/tunnel_easy") };
		texd.mediumTextures = new Texture2D[] { Tex("Run/tunnel_medium") };
		texd.hardTextures = new Texture2D[] { Tex("Run/tunnel_hard") };
		texd.extremeTextures = new Texture2D[] { Tex("Run/tunnel_extreme") };

		GameObject lasers = Obj("Lasers");
		lasers.transform.localPosition = new Vector3(0, 8, 60);
		Mesh(lasers, mats.lasers);
		Add<lasersRotation>(lasers).affectedMaterial = mats.lasers;
		setLasersFromDifficulty sl = Add<setLasersFromDifficulty>(lasers);
		sl.lasersMaterial = mats.lasers;
		// The texture lists grow with difficulty: one, two, then three. Extreme uses all three in
		// reverse order and adds the three extreme speeds.
		sl.easyTexturesResources = new string[] { "Run/laser_a" };
		sl.mediumTexturesResources = new string[] { "Run/laser_a", "Run/laser_b" };
		sl.hardTexturesResources = new string[] { "Run/laser_a", "Run/laser_b", "Run/laser_c" };
		sl.extremeTexturesResources = new string[] { "Run/laser_c", "Run/laser_b", "Run/laser_a" };
		sl.fallbackTexture = Tex("Run/laser_a");
		sl.extremeSpeed1 = 0.3f;
		sl.extremeSpeed2 = -0.5f;
		sl.extremeSpeed3 = 0.7f;
		// The lasers turn to face the camera.
		Add<alwaysFaceCamera>(lasers);

		// UI.
		Camera uiCamera;
		GameObject ui = UIRootObj(out uiCamera);
		GameObject hud = Obj("HUD", ui);
		LevelUI screens = new LevelUI(ui, hud, story);

		// Online scores of the run.
		NetworkScores ns = Add<NetworkScores>(Obj("NetworkScores"));
		// The base URL is joined to each endpoint name with no separator added, so scoreServerUrl
		// must already end where a path can follow.
		ns.highscoreURL = host.scoreServerUrl + "scores";
		ns.submitScoreURL = host.scoreServerUrl + "submit";
		ns.gameStatsURL = host.scoreServerUrl + "stats";
		// Off desktop, scores go through the external service instead of these URLs.
		ns.useExternalService = !host.isDesktop;
		ns.topScoresBoard = screens.topScores;
		ns.enterNameWindow = screens.enterName;
		ns.nameInput = screens.nameInput;
		OnClick(screens.enterNameOk, ns, "submitName");

		// Score.
		UpdateScore us = Add<UpdateScore>(Obj("Score", hud));
		us.highScoreText = screens.highScore;
		us.currentScoreText = screens.currentScore;
		us.multiplierSprite = screens.multiplier;
		us.multiplierMaterial = mats.multiplier;
		// There are four textures for the multiplier sprite. maxMultiplier below is 5.
		us.multiplierTextures = new Texture[] { Tex("Run/laser_a"), Tex("Run/laser_b"), Tex("Run/laser_c"), Tex("Run/ground") };
		us.endlessUIGroup = screens.endlessGroup;
		us.storyUIGroup = screens.storyGroup;
		us.shipIcons = screens.shipIcons;
		us.maxMultiplier = 5;
		us.baseScore = 10;
		us.numOfShips = 3;

		GameObject effects = Obj("SimpleEffects", ui);
		Add<SimpleEffects>(effects).whiteFlashObject = screens.whiteFlash;

		PowerUpContainer puc = Add<PowerUpContainer>(Obj("PowerUpContainer", hud));
		puc.panel = screens.powerUpPanel;
		Add<PUContainerInterface>(puc.gameObject);

		// The track: pool, tunnel, rows.
		LevelPrefabs p = new LevelPrefabs(prefabs, mats);

		ObjectPool pool = Add<ObjectPool>(Obj("ObjectPool"));
		// The pool takes a copy of the template list as it stands at this line.
		pool.objectPrefabs = p.all.ToArray();

		GameObject ground = Obj("Ground");
		// The camera hangs from the ground, so a quick restart (GenerateCubes.quickRestart) takes
		// back a death ray fired along it.
		cam.transform.parent = ground.transform;
		GameObject tunnel = Obj("Tunnel");

		GameObject gen = Obj("CubeGenerator");
		GenerateCubes gc = Add<GenerateCubes>(gen);
		gc.rowsAhead = 20;
		gc.emptyRowsAtStart = 10;
		gc.groundParent = ground;
		gc.smallCheckpointPrefab = p.checkpoint;
		gc.finishLinePrefab = p.finishLine;
		gc.deathRayNotifMaterial = mats.warning;
		AnimateFillHoles afh = Add<AnimateFillHoles>(gen);
		afh.holeFilledMaterial = mats.holeFill;
		// Registers the tile definitions on the generator object (see LevelPrefabs.Definitions).
		p.Definitions(gen);

		// Death ray warnings over the nine columns, near the camera.
		GameObject warnings = Obj("DeathRayWarnings", cam);
		warnings.transform.localPosition = new Vector3(0, -1, 3);
		// Nine notifications, one per column. Index i is column i.
		gc.deathRayNotifications = new DeathRayNotification[9];
		for (int i = 0; i < 9; i++) {
			GameObject w = Obj("Warning" + i, warnings);
			// The offset i - 4 centres the row on the camera: i = 0 gives x = -4, i = 4 gives 0,
			// and i = 8 gives 4, one unit apart.
			w.transform.localPosition = new Vector3(i - 4, 0, 0);
			DeathRayNotification n = Add<DeathRayNotification>(w);
			n.warningRenderer = Mesh(w, mats.warning);
			n.beep = Clip("Run/sfx_beep");
			// The warnings start hidden and are shown only when a ray is announced.
			w.SetActive(false);
			gc.deathRayNotifications[i] = n;
		}

		// The player: the chosen ship model is made from these templates.
		GameObject player = Obj("Player");
		player.layer = playerLayer;
		player.transform.localPosition = new Vector3(0, 0.5f, 0);
		player.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		Rigidbody body = Add<Rigidbody>(player);
		// The body is kinematic with no gravity, so physics never moves the ship and MovePlayer
		// drives it. The Rigidbody still lets the ship's colliders raise trigger events.
		body.isKinematic = true;
		body.useGravity = false;
		MovePlayer mp = Add<MovePlayer>(player);
		mp.ShipModels = p.ships;
		mp.MaximumSpeed = 30;
		mp.SpeedIncrementSegments = 2;
		// Only the hole and platform layers are tested for falling: bits 12 and 11 give 4096 +
		// 2048 = 6144.
		mp.fallLayerMask = (1 << holeLayer) | (1 << platformLayer);
		mp.shieldBrokenSound = Clip("Run/sfx_shieldbroken");
		screens.Wire(mp);

		GenerateCylinders cyl = Add<GenerateCylinders>(player);
		cyl.tunnelParent = tunnel;
		cyl.cylinderPrefab = p.cylinder;
		cyl.cylinderPrefabSimple = p.cylinderSimple;
		cyl.minCylinders = 5;
		cyl.cylinderLen = 36;

		// A voice when the ship passes the start line.
		GameObject startLine = Obj("StartLine");
		startLine.transform.localPosition = new Vector3(0, 0.5f, 30);
		// The start line is a trigger 9 wide, the width of the nine columns, and sits on layer 0.
		Box(startLine, new Vector3(9, 2, 0.2f), Vector3.zero, 0);
		Add<playVoice>(startLine).voice = Clip("Run/sfx_startline");

		GameObject background = Obj("Background");
		background.transform.localPosition = new Vector3(0, 0, 200);
		Mesh(background, mats.background);
	}

	static void Voices(GameObject go) {
		Audio(go);
		// Every clip is given as a Resources path for Voices to load. The four countdown entries
		// run from count_0 to count_3.
		Voices v = Add<Voices>(go);
		v.explosionResource = "Run/voice_explosion";
		v.beginResource = "Run/voice_begin";
		v.gameOverResource = "Run/voice_gameover";
		v.fallingResource = "Run/voice_falling";
		v.fasterResource = "Run/voice_faster";
		v.levelCompletedResources = "Run/voice_levelcompleted";
		v.countdownResources = new string[] { "Run/count_0", "Run/count_1", "Run/count_2", "Run/count_3" };
		v.powerUpHitResource = "Run/pu_hit";
		v.powerUpMissResource = "Run/pu_miss";
		v.scoreMultiplierResource = "Run/pu_scoremultiplier";
		v.ghostShipResource = "Run/pu_ghostship";
		v.laserResource = "Run/pu_laser";
		v.shieldResource = "Run/pu_shield";
		v.slowMotionResource = "Run/pu_slowmotion";
		v.lowerObstaclesResource = "Run/pu_lowerobstacles";
		v.fillHolesResource = "Run/pu_fillholes";
		v.machineGunResource = "Run/pu_machinegun";
		v.shrinkResource = "Run/pu_shrink";
		v.energySphereResource = "Run/pu_energysphere";
		v.vortexResource = "Run/pu_vortex";
		v.freezeResource = "Run/pu_freeze";
	}

	/// <summary>
	/// The manager and one DifficultySettings per difficulty: speeds, score factor, patterns and
	/// story levels (src/Resources/Patterns, Levels), songs and looks.
	/// </summary>
	static DifficultyManager Difficulties(string theme, LevelMaterials mats) {
		GameObject go = Obj("DifficultyManager");
		DifficultyManager dm = Add<DifficultyManager>(go);
		// The minimal theme draws its tiles as a checkerboard.
		dm.flipOddTiles = theme == "minimal";
		// Four settings, one per difficulty, filled from the parallel arrays below, where index d
		// is the difficulty.
		dm.settings = new DifficultySettings[4];

		float[] startSpeed = { 8, 10, 12, 14 };
		float[] increment = { 1, 1, 1.5f, 2 };
		float[] factor = { 1, 1.5f, 2, 3 };
		int[] multiplierDist = { 20, 20, 25, 25 };
		int[] powerUpDist = { 12, 15, 18, 20 };
		Color[] toroide = { new Color(0, 1, 0.5f), new Color(0, 0.6f, 1), new Color(1, 0.5f, 0), new Color(1, 0, 0.3f) };

		for (int d = 0; d < 4; d++) {
			string name = difficulties[d];
			// Each settings object is a child of the manager, named after its difficulty.
			DifficultySettings s = Add<DifficultySettings>(Obj(name, go));
			s.startSpeed = startSpeed[d];
			s.speedIncrement = increment[d];
			s.scoreMultiplier = factor[d];
			s.scoreMultiplierDist = multiplierDist[d];
			s.powerUpDist = powerUpDist[d];
			// Names that are not easy, medium or hard fall to the default case of PatternNames and
			// get the extreme patterns.
			s.patterns = Texts("Patterns/", PatternNames(name));
			s.storyLevels = StoryLevels(name);
			// Every power-up tile (see LevelPrefabs.Definitions); '7' is the multiplier.
			s.bonusCodes = "abcdefghijkl";
			if (d == 0) {
				// One looping song entered at its next entry point on each start.
				s.songs = new AudioClip[] { Clip("Run/song_a") };
				// Only the first difficulty sets entry points. The others start with the intro
				// song and give an empty array.
				s.songEntryPoints = new float[] { 0, 1.5f };
			} else {
				s.introSong = Clip("Run/intro");
				s.songs = new AudioClip[] { Clip("Run/song_a"), Clip("Run/song_b") };
				s.songEntryPoints = new float[0];
			}
			s.cylinderTexture = Tex("Run/tunnel_" + name);
			s.cylinderMaterials = mats.tunnel;
			s.toroideColor = toroide[d];
			// Ground and obstacle materials of this difficulty.
			s.groundMaterials = Mats("Run/ground_" + name, theme + "_groundA_" + name, theme + "_groundB_" + name);
			// Three rows of 18 characters, each row the one before it shifted by one place.
			s.groundDecorationPattern = new string[] { "010010010010010010", "001001001001001001", "100100100100100100" };
			// These are empty meshes that carry only a name.
			s.staticObstacleMeshes = new Mesh[] { NewMesh("Cube"), NewMesh("Pyramid"), NewMesh("Prism") };
			s.staticObstacleMaterials = Mats("Run/obstacle_" + name, "obstacle1_" + name, "obstacle2_" + name);
			s.staticObstacleDisintegrateMaterials = Mats("Run/obstacle_" + name, "obstacle1Disintegrate_" + name, "obstacle2Disintegrate_" + name);
			// The music effect reuses the ground arrays and the obstacle arrays, each pair with
			// its own minimum and multiplier.
			s.musicMaterials = s.groundMaterials;
			s.musicMaterials2 = s.staticObstacleMaterials;
			s.musicMinimum = 0.2f;
			s.musicMultiplier = 0.8f;
			s.musicMinimum2 = 0.1f;
			s.musicMultiplier2 = 1.2f;
			dm.settings[d] = s;
		}
		return dm;
	}

	/// <summary>
	/// Matches exact lowercase names, and any other string gets the extreme set.
	/// </summary>
	static string[] PatternNames(string difficulty) {
		switch (difficulty) {
		case "easy": return new string[] { "easy_slalom", "easy_holes", "easy_ball" };
		case "medium": return new string[] { "medium_gaps", "medium_platform", "medium_missiles" };
		case "hard": return new string[] { "hard_enemies", "hard_ray", "hard_holes" };
		default: return new string[] { "extreme_mix", "extreme_rays", "extreme_maze" };
		}
	}

	/// <summary>
	/// Ten story levels a difficulty (the menu shows ten), the last one the boss level.
	/// </summary>
	static TextAsset[] StoryLevels(string difficulty) {
		string[] names = new string[10];
		for (int i = 0; i < 10; i++) {
			// For example, hard gives hard_1 through hard_10, which are loaded as Levels/hard_1
			// and so on.
			names[i] = difficulty + "_" + (i + 1);
		}
		return Texts("Levels/", names);
	}

	static TextAsset[] Texts(string folder, params string[] names) {
		List<TextAsset> l = new List<TextAsset>();
		foreach (string n in names) {
			// The result is null when nothing is found at the path or the asset is not a
			// TextAsset. The null stays in the array, so index i still matches names[i].
			l.Add(Resources.Load(folder + n) as TextAsset);
		}
		return l.ToArray();
	}

	/// <summary>
	/// Materials of those names with that main texture.
	/// </summary>
	static Material[] Mats(string texture, params string[] names) {
		Material[] m = new Material[names.Length];
		for (int i = 0; i < names.Length; i++) {
			// SetTexture changes the material that Mat returns, and Tex is called again for each
			// name.
			m[i] = Mat(names[i]);
			m[i].SetTexture("_MainTex", Tex(texture));
		}
		return m;
	}

	static Mesh NewMesh(string name) {
		// The mesh has no vertices, so nothing is drawn until something fills it.
		Mesh m = new Mesh();
		m.name = name;
		return m;
	}

	/// <summary>
	/// A drawn part: mesh filter and renderer with that material.
	/// </summary>
	public static MeshRenderer Mesh(GameObject go, Material mat) {
		// Each call makes a fresh empty mesh named after the object, so objects never share a
		// mesh.
		Add<MeshFilter>(go).sharedMesh = NewMesh(go.name);
		MeshRenderer r = Add<MeshRenderer>(go);
		r.sharedMaterial = mat;
		return r;
	}

	/// <summary>
	/// A trigger box on the given layer.
	/// </summary>
	public static BoxCollider Box(GameObject go, Vector3 size, Vector3 center, int layer) {
		// The layer goes on the whole object, not only on the collider.
		go.layer = layer;
		BoxCollider c = Add<BoxCollider>(go);
		c.size = size;
		c.center = center;
		c.isTrigger = true;
		return c;
	}
}
