using UnityEngine;

/// <summary>
/// Lengthens the ship's box collider backwards with the speed, so that at high speed the ship
/// still meets every tile it passes within a frame.
/// </summary>
public class PlayerResizableCollider : MonoBehaviour
{
	/// <summary>
	/// Extra length per unit of speed (about one frame's travel).
	/// </summary>
	public float lengthPerSpeed = 1f / 60f;

	private BoxCollider myCollider;
	private Vector3 _baseSize;
	private Vector3 _baseCenter;

	void Awake()
	{
		myCollider = gameObject.GetComponent<BoxCollider>();
		_baseSize = myCollider.size;
		_baseCenter = myCollider.center;
	}

	public void resizeCollider(float speed)
	{
		float extra = speed * lengthPerSpeed;
		Vector3 size = _baseSize;
		size.z += extra;
		Vector3 center = _baseCenter;
		// The front edge stays where it is; the box grows behind the ship.
		center.z -= extra / 2;
		myCollider.size = size;
		myCollider.center = center;
	}
}
