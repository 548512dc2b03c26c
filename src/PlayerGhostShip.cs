using UnityEngine;

/// <summary>
/// The ghost ship: while enabled the ship is drawn as a see-through ghost (MovePlayer lets it pass
/// obstacles); after it ends the ghost fades back into the ship.
/// </summary>
public class PlayerGhostShip : PowerUpEffect
{
	/// <summary>
	/// The ship's own renderers, hidden while the ghost shows.
	/// </summary>
	public Renderer[] shipRenderers;

	void Start()
	{
		renderer.enabled = isEnabled;
	}

	public override bool isEnabled
	{
		get { return base.isEnabled; }
		set
		{
			if (setShownOrFading(value, renderer.sharedMaterial))
			{
				foreach (Renderer r in shipRenderers)
				{
					r.enabled = !value;
				}
			}
		}
	}
}
