using UnityEngine;

/// <summary>
/// Something on a tile that waits until its tile is in place and can be dissolved.
/// </summary>
public abstract class ObstacleBase : MonoBehaviour
{
	/// <summary>
	/// Called by PositionCube once the tile has risen to the track.
	/// </summary>
	public abstract void inPosition();

	public abstract void dissolve(bool playSound = true, bool setLayerImmediately = false);
}
