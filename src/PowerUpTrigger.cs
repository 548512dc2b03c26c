/*
 * Shows the pickup again each time the tile is enabled. When a collider on the Player layer enters
 * and the ship is alive, it marks itself used, plays the hit and power-up voices, then dispatches
 * on its type. Most types call Activate on one of MovePlayer's power-up handlers; the others act
 * at once on GenerateCubes or UpdateScore. Update announces a miss only once per use state.
 */
using UnityEngine;

/// <summary>
/// The power-up pickup of a tile: the ship touching it starts the power-up of its type; one the
/// ship passes unused is announced as missed.
/// </summary>
public class PowerUpTrigger : MonoBehaviour
{
	/// <summary>
	/// setType indexes typeMaterials by the numeric value, so the array must keep this order.
	/// </summary>
	public enum powerUpType
	{
		shield,
		ghostShip,
		laser,
		slowMotion,
		lowerObstacles,
		fillHoles,
		scoreMultiplier,
		machineGun,
		shrink,
		energySphere,
		vortex,
		freeze,
		addLife,
	}

	/// <summary>
	/// The pickup's look: shown while unused.
	/// </summary>
	public Renderer pickupRenderer;
	/// <summary>
	/// One material per powerUpType (in the enum's order).
	/// </summary>
	public Material[] typeMaterials;

	private powerUpType _type;
	private bool _used;
	private bool _missed;
	private Transform myTransform;

	void Awake()
	{
		myTransform = transform;
	}

	void OnEnable()
	{
		// Pooled tiles come back with their old state, so each reuse shows the pickup and clears
		// the miss flag.
		setUsed(false);
	}

	public powerUpType Type
	{
		get { return _type; }
	}

	public int Row
	{
		// World z truncated to an int; the score multiplier uses it as the pickup's row.
		get { return (int)myTransform.position.z; }
	}

	public void setType(powerUpType type)
	{
		_type = type;
		pickupRenderer.sharedMaterial = typeMaterials[(int)type];
	}

	public void setUsed(bool used)
	{
		_used = used;
		_missed = false;
		pickupRenderer.enabled = !used;
	}

	void OnTriggerEnter(Collider other)
	{
		if (!_used && other.gameObject.layer == (int)Layers.Player && !MovePlayer.TheInstance.isDead)
		{
			setUsed(true);
			Voices.TheInstance.Play(Voices.VoiceEffect.powerUpHit);
			Voices.TheInstance.PlayPowerUp(_type);
			activate();
		}
	}

	void Update()
	{
		// The ship's local z is compared with the pickup's world z. For example, a pickup at 40
		// counts as missed once the ship passes 41.
		if (!_used && !_missed && MovePlayer.TheInstance.isMoving && !MovePlayer.TheInstance.isDead
			&& MovePlayer.TheInstance.transform.localPosition.z > myTransform.position.z + 1f)
		{
			_missed = true;
			Voices.TheInstance.Play(Voices.VoiceEffect.powerUpMiss);
		}
	}

	private void activate()
	{
		MovePlayer player = MovePlayer.TheInstance;
		switch (_type)
		{
		case powerUpType.shield:
			player.powerUpShield.Activate();
			break;
		case powerUpType.ghostShip:
			player.powerUpGhostShip.Activate();
			break;
		case powerUpType.laser:
			player.powerUpLaser.Activate();
			break;
		case powerUpType.slowMotion:
			player.powerUpTimeManipulation.Activate();
			break;
		case powerUpType.lowerObstacles:
			GenerateCubes.TheInstance.lowerObstacles();
			break;
		case powerUpType.fillHoles:
			GenerateCubes.TheInstance.fillHoles();
			break;
		case powerUpType.scoreMultiplier:
			UpdateScore.TheInstance.increaseMultiplier(Row);
			break;
		case powerUpType.machineGun:
			player.powerUpMachinegun.Activate();
			break;
		case powerUpType.shrink:
			player.powerUpShrink.Activate();
			break;
		case powerUpType.energySphere:
			player.powerUpEnergySphere.Activate();
			break;
		case powerUpType.vortex:
			player.powerUpVortex.Activate();
			break;
		case powerUpType.freeze:
			player.powerUpFreeze.Activate();
			break;
		case powerUpType.addLife:
			UpdateScore score = UpdateScore.TheInstance;
			score.shipsLeft += 1;
			// Lights again the icon that UpdateScore.updateShipsDisplay faded at the count before.
			if (score.shipsLeft <= score.shipIcons.Length)
			{
				// The icon index is two below the new count: with 5 icons, going from 3 to 4 ships
				// relights index 2.
				score.shipIcons[score.shipsLeft - 2].alpha = 1;
			}
			break;
		}
	}
}
