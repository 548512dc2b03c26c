using UnityEngine;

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
}
