using UnityEngine;
using System.Collections;

/// <summary>
/// The shield around the ship: shown while enabled (it takes one hit, see MovePlayer), then fades
/// out.
/// </summary>
public class PlayerShield : PowerUpEffect
{
	public Renderer shieldRenderer;
	/// <summary>
	/// The shield's material; fadeProperty goes from 0 (whole) to 1 (gone).
	/// </summary>
	public Material fadeMaterial;
	public string fadeProperty = "_Perc1";
	public float step = 0.04f;
	public float rate = 0.02f;

	private float _fade;

	void Start()
	{
		if (!isEnabled)
		{
			shieldRenderer.enabled = false;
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
					shieldRenderer.enabled = true;
				}
				else
				{
					StartCoroutine(fadeOut());
				}
			}
		}
	}

	private IEnumerator fadeOut()
	{
		while (_fade < 1)
		{
			_fade += step * MovePlayer.TheInstance.TimeManipulation;
			fadeMaterial.SetFloat(fadeProperty, _fade);
			yield return new WaitForSeconds(rate);
		}
		shieldRenderer.enabled = false;
		isCompletelyDisabled = true;
	}
}
