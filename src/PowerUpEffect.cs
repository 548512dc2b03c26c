using UnityEngine;
using System.Collections;

/// <summary>
/// What a power-up shows and does on the ship while its PowerUpHandler has it enabled; it may fade
/// out after being disabled, and reports when it is completely off.
/// </summary>
public abstract class PowerUpEffect : MonoBehaviour
{
	private bool _enabled;
	private bool _completelyDisabled = true;

	public virtual bool isEnabled
	{
		get { return _enabled; }
		set { _enabled = value; }
	}

	public virtual bool isCompletelyDisabled
	{
		get { return _completelyDisabled; }
		set { _completelyDisabled = value; }
	}

	/// <summary>
	/// isEnabled of an effect drawn by its renderer: shown whole at once; after being disabled,
	/// fadeMaterial's "_Perc1" goes from 0 (whole) to 1 (gone), slowed with the run, then the renderer
	/// is hidden and only then is the effect completely off. False when value changes nothing.
	/// </summary>
	protected bool setShownOrFading(bool value, Material fadeMaterial)
	{
		if (value == _enabled)
		{
			return false;
		}
		_enabled = value;
		StopAllCoroutines();
		if (value)
		{
			isCompletelyDisabled = false;
			fadeMaterial.SetFloat("_Perc1", 0);
			renderer.enabled = true;
		}
		else
		{
			StartCoroutine(fadeOut(fadeMaterial));
		}
		return true;
	}

	private IEnumerator fadeOut(Material fadeMaterial)
	{
		for (float fade = 0; fade < 1; )
		{
			fade += 0.04f * MovePlayer.TheInstance.TimeManipulation;
			fadeMaterial.SetFloat("_Perc1", fade);
			yield return new WaitForSeconds(0.02f);
		}
		renderer.enabled = false;
		isCompletelyDisabled = true;
	}
}
