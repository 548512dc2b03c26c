using UnityEngine;

/// <summary>
/// The energy sphere around the ship: while enabled its collider (on the shield collider layer)
/// dissolves what it touches before the ship does; when disabled it fades out, and only then is it
/// completely off.
/// </summary>
public class PlayerEnergySphere : PowerUpEffect
{
	public Material mainMaterial;
	public Material fadeMaterial;

	void Start()
	{
		renderer.enabled = isEnabled;
		collider.enabled = isEnabled;
	}

	void Update()
	{
		if (!isCompletelyDisabled)
		{
			transform.Rotate(Vector3.up, 20f * Time.deltaTime * MovePlayer.TheInstance.TimeManipulation * MovePlayer.TheInstance.Speed);
		}
	}

	public override bool isEnabled
	{
		get { return base.isEnabled; }
		set
		{
			if (setShownOrFading(value, fadeMaterial))
			{
				renderer.sharedMaterial = value ? mainMaterial : fadeMaterial;
			}
		}
	}

	// The collider keeps dissolving what it touches until the sphere has faded out.
	public override bool isCompletelyDisabled
	{
		get { return base.isCompletelyDisabled; }
		set
		{
			base.isCompletelyDisabled = value;
			collider.enabled = !value;
		}
	}
}
