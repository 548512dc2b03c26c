using UnityEngine;
using System.Collections;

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
	public Renderer ghostRenderer;
	public Material fadeMaterial;
	public string fadeProperty = "_Perc1";
	public float step = 0.04f;
	public float rate = 0.02f;

	private float _fade;

	void Start()
	{
		if (!isEnabled)
		{
			ghostRenderer.enabled = false;
		}
	}

	public override bool isEnabled
	{
		get { return base.isEnabled; }
		set
		{
			if (value != base.isEnabled)
			{
				base.isEnabled = value;
				StopAllCoroutines();
				if (value)
				{
					isCompletelyDisabled = false;
					_fade = 0;
					fadeMaterial.SetFloat(fadeProperty, _fade);
					ghostRenderer.enabled = true;
					setShip(false);
				}
				else
				{
					StartCoroutine(fadeOut());
				}
			}
		}
	}

	private void setShip(bool visible)
	{
		foreach (Renderer r in shipRenderers)
		{
			r.enabled = visible;
		}
	}

	private IEnumerator fadeOut()
	{
		setShip(true);
		while (_fade < 1)
		{
			_fade += step * MovePlayer.TheInstance.TimeManipulation;
			fadeMaterial.SetFloat(fadeProperty, _fade);
			yield return new WaitForSeconds(rate);
		}
		ghostRenderer.enabled = false;
		isCompletelyDisabled = true;
	}
}
