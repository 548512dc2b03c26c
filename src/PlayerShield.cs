using UnityEngine;

/// <summary>
/// The shield around the ship: shown while enabled (it takes one hit, see MovePlayer), then fades
/// out.
/// </summary>
public class PlayerShield : PowerUpEffect
{
	void Start()
	{
		renderer.enabled = isEnabled;
	}

	public override bool isEnabled
	{
		get { return base.isEnabled; }
		set { setShownOrFading(value, renderer.sharedMaterial); }
	}
}
