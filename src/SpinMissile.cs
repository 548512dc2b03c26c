using UnityEngine;

/// <summary>
/// Spins a missile around its flight axis (local y) at speed degrees a second.
/// </summary>
public class SpinMissile : MonoBehaviour
{
	public float speed;

	private Transform myTransform;

	void Awake()
	{
		myTransform = transform;
	}

	void Update()
	{
		if (speed != 0)
		{
			myTransform.Rotate(Vector3.up, speed * Time.deltaTime, Space.Self);
		}
	}
}
