/*
 * Builds the template objects of a run scene under the inactive root it is given, dressed in the
 * materials of a LevelMaterials. The constructor makes the templates in a fixed order: the bullet
 * and the death-ray beam first, then the tiles, the checkpoint lines, the tunnel pieces and the
 * ship models. That order matters because the death-ray tile and each ship's cannon hold
 * references to the beam and the bullet, which must already exist. Definitions is called
 * separately, after construction, on the generator object: it adds one CubeDefinition child per
 * pattern char, pointing at the tile templates held in the public fields.
 */
using System.Collections.Generic;
using UnityEngine;
using static SceneKit;
using static LevelScene;

/// <summary>
/// The run's templates under the inactive "Prefabs" root: one tile per kind of pattern char (a tile
/// rises with PositionCube, GenerateCubes reaches its scripts through CubeFastAccessors), the
/// checkpoints, tunnel pieces, bullets, the death ray and the ship models with their power-up
/// effects; and the CubeDefinitions that map pattern chars to tiles.
/// </summary>
public class LevelPrefabs {
	/// <summary>
	/// Every object made through Template, which covers all templates except the ship models,
	/// because Ship parents those to the root with Obj directly.
	/// </summary>
	public List<GameObject> all = new List<GameObject>();
	public GameObject ground, hole, obstacle, minimalObstacle, fixedObstacle, rollingBall, platform, rotable,
		rotableGround, missile, energyBall, enemy, deathRay, powerUp;
	public GameObject checkpoint, finishLine, cylinder, cylinderSimple, bullet, deathRayBeam;
	public GameObject[] ships;

	/// <summary>
	/// The parent given to the constructor. Template and Ship place each object they make under it.
	/// </summary>
	GameObject root;
	LevelMaterials mats;

	/// <summary>
	/// The bullet and the beam are built before Tiles and Ships, which read them:
	/// DeathRayActivation.deathRayPrefab and FireCannon.bulletPrefab would be null if the order
	/// changed. Ships also expects the LevelMaterials ship array to hold one material per
	/// MenuScene.shipNames entry.
	/// </summary>
	public LevelPrefabs(GameObject prefabs, LevelMaterials m) {
		root = prefabs;
		mats = m;

		bullet = Template("Bullet");
		Mesh(bullet, mats.bullet);
		Box(bullet, new Vector3(0.2f, 0.2f, 0.4f), Vector3.zero, shieldLayer);
		MoveForward mf = Add<MoveForward>(bullet);
		// The bullet flies at 40 and is returned to the pool, not destroyed, when its MoveForward
		// completes.
		mf.speed = 40;
		mf.poolAfterComplete = true;

		// The death ray: a beam growing down its column from behind the camera, dissolving what
		// stands in it (shield-collider layer) and, through its core (obstacle layer), killing a
		// ship there; it is taken back two seconds after it fired.
		deathRayBeam = Template("DeathRayBeam");
		Grow grow = Add<Grow>(deathRayBeam);
		grow.vector = Vector3.forward;
		grow.speed = 1;
		grow.maximum = 80;
		Add<resetScaleOnEnable>(deathRayBeam);
		PoolWhenFar(deathRayBeam, 0);
		GameObject beam = Obj("Beam", deathRayBeam);
		Mesh(beam, mats.deathRay);
		// Beam and its child Core get the same box, 0.6 wide and centred half a unit forward, so
		// the two colliders overlap exactly and differ only in layer.
		Box(beam, new Vector3(0.6f, 1, 1), new Vector3(0, 0, 0.5f), shieldLayer);
		Box(Obj("Core", beam), new Vector3(0.6f, 1, 1), new Vector3(0, 0, 0.5f), obstacleLayer);

		Tiles();
		Checkpoints();
		Cylinders();
		Ships();
	}

	GameObject Template(string name) {
		GameObject go = Obj(name, root);
		all.Add(go);
		return go;
	}

	/// <summary>
	/// A tile: rises into place, reached through its accessors.
	/// </summary>
	GameObject Tile(string name, bool withGround = true) {
		// Going through Template adds every tile to `all`.
		GameObject t = Template(name);
		Add<PositionCube>(t);
		Add<CubeFastAccessors>(t);
		// The hole, platform and both rotable tiles pass false. They build their own surface, or
		// none, under other children.
		if (withGround) {
			GroundPart(t);
		}
		return t;
	}

	GameObject GroundPart(GameObject parent) {
		GameObject g = Obj("Tile", parent);
		Mesh(g, mats.groundA);
		Add<SetGroundMaterialFromDifficulty>(g);
		GameObject deco = Obj("Deco", g);
		// The decoration sits 0.01 above the ground mesh it is parented to.
		deco.transform.localPosition = new Vector3(0, 0.01f, 0);
		Mesh(deco, mats.deco);
		Add<ScaleMattonella>(deco);
		return g;
	}

	GameObject HoleWall(GameObject parent) {
		GameObject w = Obj("HoleWall", parent);
		Box(w, new Vector3(1, 1, 1), new Vector3(0, -0.5f, 0), holeLayer);
		return w;
	}

	/// <summary>
	/// An obstacle block that dissolves (layer 8 until it does).
	/// </summary>
	GameObject Block(GameObject parent, string name, Material mat) {
		GameObject b = Obj(name, parent);
		// Centred at 0.5, so the 0.8 box spans local y 0.1 to 0.9 above the tile's origin. Some
		// callers move it higher afterwards.
		b.transform.localPosition = new Vector3(0, 0.5f, 0);
		Mesh(b, mat);
		Box(b, new Vector3(0.8f, 0.8f, 0.8f), Vector3.zero, obstacleLayer);
		DisintegrateMaterial dm = Add<DisintegrateMaterial>(b);
		// Each block gets the first disintegrate material, including blocks made with
		// obstacles[1].
		dm.disintegrateMaterial = mats.obstaclesDisintegrate[0];
		dm.disintegrationSound = Clip("Run/sfx_disintegrate");
		return b;
	}

	/// <summary>
	/// The static obstacle block of a tile that LowerObstacles sinks.
	/// </summary>
	GameObject StaticBlock(GameObject tile, Material mat) {
		// LowerObstacles goes on the tile itself, while StaticObstacle goes on the block child.
		Add<LowerObstacles>(tile);
		GameObject b = Block(tile, "Block", mat);
		Add<StaticObstacle>(b);
		return b;
	}

	void Tiles() {
		ground = Tile("GroundTile");
		Add<FlipOnAxis>(ground);

		hole = Tile("HoleTile", false);
		GameObject fill = Obj("Fill", hole);
		Mesh(fill, mats.holeFill);
		HoleWall(hole);
		Add<FillHoles>(hole);

		obstacle = Tile("ObstacleTile");
		Add<SetRandomMeshAndMaterial>(StaticBlock(obstacle, mats.obstacles[0]));

		minimalObstacle = Tile("MinimalObstacleTile");
		Add<SetRandomObstacleMaterialMinimal>(StaticBlock(minimalObstacle, mats.obstacles[0]));

		fixedObstacle = Tile("FixedObstacleTile");
		// Add returns the new component, so its materialIndex of 1 is set in place. That index
		// matches the obstacles[1] material passed in.
		Add<SetFixedMaterialFromDifficulty>(StaticBlock(fixedObstacle, mats.obstacles[1])).materialIndex = 1;

		rollingBall = Tile("RollingBallTile");
		GameObject ball = Block(rollingBall, "Ball", mats.ball);
		// Raised to 0.8, replacing the 0.5 that Block set.
		ball.transform.localPosition = new Vector3(0, 0.8f, 0);
		Add<RollingBall>(ball).speed = 0.25f;

		// A platform over a hole, sliding between the holes of its row; its extensions show for a
		// wider run of platform chars.
		platform = Tile("PlatformTile", false);
		HoleWall(platform);
		GameObject plat = Obj("Platform", platform);
		plat.transform.localPosition = new Vector3(0, 0.45f, 0);
		Mesh(plat, mats.platform);
		Box(plat, new Vector3(1, 0.1f, 1), new Vector3(0, -0.25f, 0), platformLayer);
		MovingPlatform mp = Add<MovingPlatform>(plat);
		mp.speed = 0.2f;
		mp.extensions = new GameObject[3];
		mp.extensionFallColliders = new GameObject[3];
		// Extension i sits i+1 units along x (1, 2, 3). Its fall collider shares that position,
		// but its box centre is 0.05 lower (-0.3 against -0.25).
		for (int i = 0; i < 3; i++) {
			GameObject ext = Obj("Extension" + (i + 1), plat);
			ext.transform.localPosition = new Vector3(i + 1, 0, 0);
			Mesh(ext, mats.platform);
			Box(ext, new Vector3(1, 0.1f, 1), new Vector3(0, -0.25f, 0), platformLayer);
			Add<MovingPlatformExtension>(ext);
			mp.extensions[i] = ext;
			GameObject fallCol = Obj("ExtensionFall" + (i + 1), plat);
			fallCol.transform.localPosition = new Vector3(i + 1, 0, 0);
			Box(fallCol, new Vector3(1, 0.1f, 1), new Vector3(0, -0.3f, 0), platformLayer);
			mp.extensionFallColliders[i] = fallCol;
		}
		GameObject ghostL = Obj("GhostBlockLeft", plat);
		// A 0.2 cube on the ghost-block layer, 0.6 to the left of the platform's centre.
		ghostL.transform.localPosition = new Vector3(-0.6f, 0, 0);
		Box(ghostL, new Vector3(0.2f, 0.2f, 0.2f), Vector3.zero, ghostBlockLayer);

		rotable = Tile("RotableObstacleTile", false);
		GameObject pivot = Obj("Pivot", rotable);
		// Both the ground and the offset block hang under Pivot rather than under the tile. The
		// block sits 0.25 off centre on x.
		GroundPart(pivot);
		GameObject rblock = Block(pivot, "Block", mats.obstacles[1]);
		rblock.transform.localPosition = new Vector3(0.25f, 0.5f, 0);
		Add<StaticRotableObstacle>(rblock);

		rotableGround = Tile("RotableGroundTile", false);
		GameObject gpivot = Obj("Pivot", rotableGround);
		GameObject rg = GroundPart(gpivot);
		// Only this tile sets halfOffset on its SetGroundMaterialFromDifficulty; the other ground
		// parts keep the default.
		rg.GetComponent<SetGroundMaterialFromDifficulty>().halfOffset = 1;
		Add<StaticRotableGround>(rg);

		missile = Tile("MissileTile");
		GameObject mis = Block(missile, "Missile", mats.missile);
		mis.transform.localPosition = new Vector3(0, 0.8f, 0);
		Add<SpinMissile>(mis);
		Add<MissleActivation>(mis).activationSFX = Clip("Run/sfx_missile");

		energyBall = Tile("EnergyBallTile");
		GameObject eb = Block(energyBall, "EnergyBall", mats.ball);
		eb.transform.localPosition = new Vector3(0, 0.8f, 0);
		EnergyBall ebs = Add<EnergyBall>(eb);
		// A negative speed, where the rolling ball uses 0.25.
		ebs.speed = -0.5f;
		ebs.activationSFX = Clip("Run/sfx_energyball");

		enemy = Tile("EnemyTile");
		GameObject veh = Block(enemy, "Vehicle", mats.enemy);
		veh.transform.localPosition = new Vector3(0, 0.8f, 0);
		GameObject sentinel = Obj("SentinelBall", veh);
		sentinel.transform.localPosition = new Vector3(0, 0, -0.6f);
		Mesh(sentinel, mats.sentinel);
		Box(sentinel, new Vector3(1, 1, 1), Vector3.zero, obstacleLayer);
		EnemySentinelBall esb = Add<EnemySentinelBall>(sentinel);
		esb.mainMaterial = mats.sentinel;
		esb.fadeMaterial = mats.sentinelFade;
		esb.chargeSoundFX = Clip("Run/sfx_charge");
		esb.fireSoundFX = Clip("Run/sfx_ballfire");
		esb.collisionSoundFX = Clip("Run/sfx_ballhit");
		EnemyVehicle ev = Add<EnemyVehicle>(veh);
		ev.activationSFX = Clip("Run/sfx_enemy");
		// One bit per layer, so a collider on either the obstacle or the hole layer matches the
		// mask. For example, layer 8 alone would give 1 << 8 = 256.
		ev.driveLayerMask = (1 << obstacleLayer) | (1 << holeLayer);
		// These strings match the names of the Vehicle and SentinelBall objects built just above.
		ev.doNotPass = new List<string> { "Vehicle", "SentinelBall" };

		deathRay = Tile("DeathRayTile");
		GameObject emitter = Obj("Emitter", deathRay);
		Mesh(emitter, mats.warning);
		DeathRayActivation dra = Add<DeathRayActivation>(emitter);
		dra.fireSound = Clip("Run/sfx_deathray");
		dra.deathRayPrefab = deathRayBeam;

		powerUp = Tile("PowerUpTile");
		GameObject pickup = Obj("Pickup", powerUp);
		pickup.transform.localPosition = new Vector3(0, 0.5f, 0);
		// The pickup's box is on layer 0, not on one of the named layers.
		Box(pickup, new Vector3(0.6f, 0.6f, 0.6f), Vector3.zero, 0);
		PowerUpTrigger put = Add<PowerUpTrigger>(pickup);
		GameObject icon = Obj("Icon", pickup);
		// Mesh returns the renderer, which is stored so the trigger can swap its material for one
		// of typeMaterials.
		put.pickupRenderer = Mesh(icon, mats.pickup);
		put.typeMaterials = mats.pickupTypes;
		Add<alwaysFaceCamera>(icon);
	}

	void Checkpoints() {
		checkpoint = Line("Checkpoint", mats.checkpoint);
		Add<SpeedUpTrigger>(checkpoint).boostSoundClip = Clip("Run/sfx_boost");
		PoolWhenFar(checkpoint, 4);

		finishLine = Line("FinishLine", mats.finish);
		Add<EndLevelTrigger>(finishLine).soundEffect = Clip("Run/sfx_finish");
		PoolWhenFar(finishLine, 90);
	}

	/// <summary>
	/// A line across the track that fades in.
	/// </summary>
	GameObject Line(string name, Material mat) {
		GameObject l = Template(name);
		Mesh(l, mat);
		// The trigger box is 9 wide, 2 high and 0.2 deep, centred half a unit up.
		Box(l, new Vector3(9, 2, 0.2f), new Vector3(0, 0.5f, 0), 0);
		Add<FadeInCheckpoint>(l);
		return l;
	}

	/// <summary>
	/// Shared by the beam, both lines and both tunnel pieces. Each pools its object, not destroys
	/// it, once the given distance is reached.
	/// </summary>
	static void PoolWhenFar(GameObject go, float distance) {
		DisappearWhenFar df = Add<DisappearWhenFar>(go);
		df.destroyDistance = distance;
		df.poolAfterComplete = true;
	}

	void Cylinders() {
		cylinder = TunnelPiece("Cylinder", mats.cylinder, true);
		cylinderSimple = TunnelPiece("CylinderSimple", mats.cylinderSimple, false);
	}

	GameObject TunnelPiece(string name, Material mat, bool toroid) {
		GameObject c = Template(name);
		Mesh(c, mat);
		PoolWhenFar(c, 40);
		if (toroid) {
			GameObject t = Obj("Toroide", c);
			Mesh(t, mats.toroide);
			Add<FadeInToroide>(t);
		}
		return c;
	}

	void Ships() {
		string[] names = MenuScene.shipNames;
		ships = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++) {
			// Model i wears material i. Both come from MenuScene.shipNames in the same order.
			ships[i] = Ship(names[i], mats.ships[i]);
		}
	}

	/// <summary>
	/// A ship model with everything MovePlayer finds under it after making it: hull (in the ship's
	/// material the menu colours), collider, steering, trail, dissolve and the power-up effects.
	/// </summary>
	GameObject Ship(string name, Material mat) {
		// Built with Obj rather than Template, so the ships are not listed in `all`.
		GameObject s = Obj(name, root);
		s.layer = playerLayer;
		MeshRenderer hull = Mesh(s, mat);
		Box(s, new Vector3(0.6f, 0.4f, 0.8f), Vector3.zero, playerLayer);
		Add<PlayerResizableCollider>(s);
		Add<SteerShip>(s);
		DisintegrateMaterial dis = Add<DisintegrateMaterial>(s);
		dis.disintegrateMaterial = mats.shipDisintegrate;
		dis.disintegrationSound = Clip("Run/sfx_disintegrate");

		GameObject trail = Obj("Trail", s);
		trail.transform.localPosition = new Vector3(0, 0, -0.5f);
		Add<PlayerTrail>(trail).trailRenderer = Mesh(trail, mats.beam);

		GameObject victoryTrail = Obj("VictoryTrail", s);
		Add<TrailRenderer>(victoryTrail).enabled = false;

		GameObject shield = Obj("Shield", s);
		Add<PlayerShield>(shield);
		Mesh(shield, mats.shield);

		GameObject ghost = Obj("Ghost", s);
		PlayerGhostShip pg = Add<PlayerGhostShip>(ghost);
		Mesh(ghost, mats.ghost);
		// The ghost and invulnerability effects both get the same hull renderer, the only renderer
		// listed for the ship.
		pg.shipRenderers = new Renderer[] { hull };

		PlayerInvulnerability pi = Add<PlayerInvulnerability>(Obj("Invulnerability", s));
		pi.shipRenderers = new Renderer[] { hull };

		GameObject laser = Obj("Laser", s);
		FireLaser fl = Add<FireLaser>(laser);
		GameObject beam = Obj("Beam", laser);
		// The beam's renderer is placed 20 units ahead of the laser object.
		beam.transform.localPosition = new Vector3(0, 0, 20);
		fl.beamRenderer = Mesh(beam, mats.beam);
		fl.fireSound = Clip("Run/sfx_laser");

		GameObject cannon = Obj("Cannon", s);
		cannon.transform.localPosition = new Vector3(0, 0, 0.6f);
		FireCannon fc = Add<FireCannon>(cannon);
		// The cannon fires the Bullet template made first in the constructor, with at least 0.25 s
		// between shots.
		fc.bulletPrefab = bullet;
		fc.fireSFX = Clip("Run/sfx_cannon");
		fc.fireDelay = 0.25f;

		// The sphere's and the vortex dome's colliders have their own bodies, so what they touch
		// is not reported as a hit of the ship.
		GameObject sphere = Obj("EnergySphere", s);
		PlayerEnergySphere pes = Add<PlayerEnergySphere>(sphere);
		Mesh(sphere, mats.sphere);
		Box(sphere, new Vector3(1.6f, 1.6f, 2.4f), new Vector3(0, 0, 0.4f), shieldLayer);
		pes.mainMaterial = mats.sphere;
		pes.fadeMaterial = mats.sphereFade;
		Add<Rigidbody>(sphere).isKinematic = true;

		GameObject vortex = Obj("Vortex", s);
		playerVortex pv = Add<playerVortex>(vortex);
		pv.rotationSpeed = 30;
		pv.mainMaterial = mats.vortex;
		pv.fadeMaterial = mats.vortexFade;
		pv.balls = new playerVortexBall[3];
		for (int i = 0; i < 3; i++) {
			GameObject b = Obj("VortexBall" + (i + 1), vortex);
			// The three balls lie one unit from the centre, turned 120° apart about y. For i = 1
			// this gives about (0.87, 0, -0.5).
			b.transform.localPosition = Quaternion.Euler(0, 120 * i, 0) * new Vector3(0, 0, 1);
			Mesh(b, mats.vortex);
			pv.balls[i] = Add<playerVortexBall>(b);
		}
		GameObject dome = Obj("Dome", vortex);
		// The dome's 2 × 1.5 × 2 box uses layer 0, like the pickup's.
		Box(dome, new Vector3(2, 1.5f, 2), Vector3.zero, 0);
		Add<Rigidbody>(dome).isKinematic = true;
		pv.dome = Add<playerVortexCollider>(dome);
		pv.dome.soundFX = Clip("Run/sfx_vortexhit");
		return s;
	}

	/// <summary>
	/// Pattern chars as children of the generator: '0' hole, '1' ground, '2' obstacle, '3' rolling
	/// ball, '4' moving platform, '5' turned obstacle, '6' missile, '8' energy ball, '9' enemy,
	/// 'D' death ray, 'R' turned ground, 'T' and 'F' obstacles of the minimal and fixed looks,
	/// '7' multiplier and 'a'..'l' power-ups (the 'J' of a pattern becomes one of these).
	/// </summary>
	public void Definitions(GameObject gen) {
		// Call this only after construction, because it reads the template fields that the
		// constructor filled.
		Def(gen, "0", hole);
		Def(gen, "1", ground);
		Def(gen, "2", obstacle, "1");
		Def(gen, "3", rollingBall, "1").hasDirection = true;
		CubeDefinition p = Def(gen, "4", platform);
		p.hasDirection = true;
		p.addBoundaries = true;
		Def(gen, "5", rotable, "1").hasDirection = true;
		Def(gen, "6", missile, "1");
		Def(gen, "8", energyBall, "1");
		Def(gen, "9", enemy, "1");
		Def(gen, "D", deathRay);
		Def(gen, "R", rotableGround).hasDirection = true;
		Def(gen, "T", minimalObstacle, "1");
		Def(gen, "F", fixedObstacle, "1");

		// '7' takes Def's default of "" as its destroyed char, as do '0', '1', '4', 'D' and 'R'.
		CubeDefinition m = Def(gen, "7", powerUp);
		m.isPowerUp = true;
		m.powerUpType = PowerUpTrigger.powerUpType.scoreMultiplier;
		PowerUpTrigger.powerUpType[] types = {
			PowerUpTrigger.powerUpType.shield, PowerUpTrigger.powerUpType.ghostShip, PowerUpTrigger.powerUpType.laser,
			PowerUpTrigger.powerUpType.slowMotion, PowerUpTrigger.powerUpType.lowerObstacles,
			PowerUpTrigger.powerUpType.fillHoles, PowerUpTrigger.powerUpType.machineGun,
			PowerUpTrigger.powerUpType.shrink, PowerUpTrigger.powerUpType.energySphere,
			PowerUpTrigger.powerUpType.vortex, PowerUpTrigger.powerUpType.freeze, PowerUpTrigger.powerUpType.addLife };
		for (int i = 0; i < types.Length; i++) {
			// The chars follow the array order: 'a' + 0 is 'a' (shield), and the twelfth entry,
			// 'a' + 11, is 'l' (addLife).
			CubeDefinition d = Def(gen, ((char)('a' + i)).ToString(), powerUp, "1");
			d.isPowerUp = true;
			d.powerUpType = types[i];
		}
	}

	static CubeDefinition Def(GameObject gen, string c, GameObject prefab, string destroyed = "") {
		// Each definition is a child of the generator named "Cube_" plus its char, for example
		// Cube_D.
		CubeDefinition d = Add<CubeDefinition>(Obj("Cube_" + c, gen));
		d.patternChar = c;
		d.destroyedPatternChar = destroyed;
		d.prefab = prefab;
		return d;
	}
}
