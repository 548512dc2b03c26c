using UnityEngine;
using static SceneKit;

/// <summary>
/// The materials of a run scene (shared, as a scene's material assets are): the scripts set their
/// textures, colours and shader values.
/// </summary>
public class LevelMaterials {
	public Material[] tunnel;
	public Material tunnelLines, toroide, background, lasers, groundA, groundB, multiplier, warning, holeFill;
	public Material[] obstacles, obstaclesDisintegrate, ships;
	public Material shipDisintegrate, shield, ghost, vortex, vortexFade, sphere, sphereFade, beam;
	public Material checkpoint, finish, pickup, cylinder, cylinderSimple, bullet, deathRay, platform;
	public Material ball, missile, enemy, sentinel, sentinelFade, deco;
	public Material[] pickupTypes;

	// The ship materials, one per model (MenuScene.shipNames): assets, so one set for all the scenes
	// of a host; the menu's shipColorsManager colours them and the run's ships wear them.
	static Host shipsHost;
	static Material[] shipMaterials;

	public static Material[] Ships(Host host) {
		if (host != shipsHost) {
			shipsHost = host;
			shipMaterials = new Material[MenuScene.shipNames.Length];
			for (int i = 0; i < shipMaterials.Length; i++) {
				shipMaterials[i] = Mat("Ship_" + MenuScene.shipNames[i]);
			}
		}
		return shipMaterials;
	}

	public LevelMaterials(string theme, Host host) {
		tunnel = new Material[] { Mat(theme + "_tunnel1"), Mat(theme + "_tunnel2") };
		tunnelLines = Mat(theme + "_tunnelLines");
		toroide = Mat(theme + "_toroide");
		background = Mat(theme + "_background");
		lasers = Mat(theme + "_lasers");
		groundA = Mat(theme + "_groundA");
		groundB = Mat(theme + "_groundB");
		multiplier = Mat("multiplier");
		warning = Mat("deathRayWarning");
		holeFill = Mat("holeFilled");
		obstacles = new Material[] { Mat("obstacle1"), Mat("obstacle2") };
		obstaclesDisintegrate = new Material[] { Mat("obstacle1Disintegrate"), Mat("obstacle2Disintegrate") };
		ships = Ships(host);
		shipDisintegrate = Mat("shipDisintegrate");
		shield = Mat("shield");
		ghost = Mat("ghost");
		vortex = Mat("vortex");
		vortexFade = Mat("vortexFade");
		sphere = Mat("energySphere");
		sphereFade = Mat("energySphereFade");
		beam = Mat("laserBeam");
		checkpoint = Mat("checkpoint");
		finish = Mat("finishLine");
		pickup = Mat("powerUp");
		cylinder = Mat("cylinder");
		cylinderSimple = Mat("cylinderSimple");
		bullet = Mat("bullet");
		deathRay = Mat("deathRay");
		platform = Mat("platform");
		ball = Mat("rollingBall");
		missile = Mat("missile");
		enemy = Mat("enemy");
		sentinel = Mat("sentinelBall");
		sentinelFade = Mat("sentinelBallFade");
		deco = Mat("tileDecoration");
		string[] types = System.Enum.GetNames(typeof(PowerUpTrigger.powerUpType));
		pickupTypes = new Material[types.Length];
		for (int i = 0; i < types.Length; i++) {
			pickupTypes[i] = Mat("powerUp_" + types[i]);
		}
	}
}
