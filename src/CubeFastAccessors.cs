using UnityEngine;

/// <summary>
/// The scripts of a tile that GenerateCubes touches for every tile it places, looked up once.
/// </summary>
public class CubeFastAccessors : MonoBehaviour
{
	public RollingObstacleBase rollingObstacleScript;
	public SetGroundMaterialFromDifficulty[] setGroundMaterialScripts;
	public PowerUpTrigger powerUpScript;
	public FlipOnAxis flipScript;

	void Awake()
	{
		rollingObstacleScript = gameObject.GetComponentInChildren<RollingObstacleBase>();
		setGroundMaterialScripts = gameObject.GetComponentsInChildren<SetGroundMaterialFromDifficulty>();
		powerUpScript = gameObject.GetComponentInChildren<PowerUpTrigger>();
		flipScript = gameObject.GetComponentInChildren<FlipOnAxis>();
	}
}
