using UnityEngine;
using System.Collections;

/// <summary>
/// Brings its tile up from below the track into place as the ship nears (then tells the obstacles
/// on it), and gives the tile back to the pool once the ship is past it.
/// </summary>
public class PositionCube : MonoBehaviour
{
	/// <summary>
	/// Rows ahead of the ship where the tile starts rising, and where it is in place.
	/// </summary>
	public float raiseDistance = 18f;
	public float placeDistance = 8f;
	/// <summary>
	/// Rows behind the ship after which the tile is removed; more than MovePlayer.respawnRows, so a
	/// respawned ship finds the track behind it.
	/// </summary>
	public float removeDistance = 10f;
	/// <summary>
	/// Units a second for raiseTo.
	/// </summary>
	public float raiseSpeed = 4f;

	private Transform myTransform;
	private Transform playerTransform;
	private bool _inPosition;
	private bool _started;
	private float _startY;
	private Vector3 _pos;
	// Layers and heights of the tile's parts as built, restored when the tile is reused
	// (dissolving and lowering change them).
	private Transform[] _parts;
	private int[] _layers;
	private float[] _heights;

	void Awake()
	{
		myTransform = transform;
		_parts = gameObject.GetComponentsInChildren<Transform>();
		_layers = new int[_parts.Length];
		_heights = new float[_parts.Length];
		for (int i = 0; i < _parts.Length; i++)
		{
			_layers[i] = _parts[i].gameObject.layer;
			_heights[i] = _parts[i].localPosition.y;
		}
	}

	void OnEnable()
	{
		// The generator sets the position after taking the tile from the pool, so the start
		// height is read on the first Update.
		_inPosition = false;
		_started = false;
		for (int i = 0; i < _parts.Length; i++)
		{
			if (_parts[i] == myTransform)
			{
				continue;
			}
			_parts[i].gameObject.layer = _layers[i];
			Vector3 p = _parts[i].localPosition;
			p.y = _heights[i];
			_parts[i].localPosition = p;
		}
	}

	void Update()
	{
		if (playerTransform == null)
		{
			playerTransform = MovePlayer.TheInstance.transform;
		}

		_pos = myTransform.localPosition;
		float ahead = _pos.z - playerTransform.localPosition.z;

		if (!_inPosition)
		{
			if (!_started)
			{
				_startY = _pos.y;
				_started = true;
			}
			if (_pos.y < 0 && ahead < raiseDistance)
			{
				// Height follows the distance, so it is at 0 placeDistance rows ahead at any speed.
				float t = Mathf.Clamp01((raiseDistance - ahead) / (raiseDistance - placeDistance));
				_pos.y = Mathf.Max(_pos.y, _startY * (1 - t));
				myTransform.localPosition = _pos;
			}
			if (_pos.y >= 0)
			{
				_inPosition = true;
				foreach (ObstacleBase obstacle in gameObject.GetComponentsInChildren<ObstacleBase>())
				{
					obstacle.inPosition();
				}
			}
		}

		if (-ahead > removeDistance && !MovePlayer.TheInstance.isDead && !MovePlayer.TheInstance.levelEnded)
		{
			remove();
		}
	}

	public void removeIfBeforeRow(int row)
	{
		if ((int)myTransform.localPosition.z < row)
		{
			remove();
		}
	}

	public void remove()
	{
		StopAllCoroutines();
		ObjectPool.instance.PoolObject(gameObject);
	}

	/// <summary>
	/// Moves cube (a part of this tile) to the local height and puts it on the layer.
	/// </summary>
	public void raiseTo(float height, GameObject cube, int layer)
	{
		cube.layer = layer;
		StartCoroutine(moveTo(cube.transform, height));
	}

	private IEnumerator moveTo(Transform cube, float height)
	{
		Vector3 p = cube.localPosition;
		while (p.y != height)
		{
			float step = raiseSpeed * Time.deltaTime * MovePlayer.TheInstance.TimeManipulation;
			p.y = p.y < height ? Mathf.Min(height, p.y + step) : Mathf.Max(height, p.y - step);
			cube.localPosition = p;
			yield return null;
		}
	}
}
