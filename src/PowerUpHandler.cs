using UnityEngine;
using System;

/// <summary>
/// One timed power-up of the ship: switches its effect on and off, shows the time left on its
/// countdown sprite and reports the run-out once.
/// </summary>
public class PowerUpHandler
{
	public event EventHandler Activated;
	public event EventHandler Deactivated;

	private float _duration;
	private UISprite _countdownSprite;
	private bool _restartIfActive;
	private PowerUpEffect _effect;
	private bool _measuredInRows;

	private bool _active;
	private float _elapsed;
	private float _lastTime;

	/// <summary>
	/// duration is in rows travelled when measuredInRows (the same stretch of track at any speed and
	/// in slow motion), otherwise in seconds (the laser's charge). A pickup while active starts it
	/// over only when restartIfActive. effect may be null for power-ups that act through the events.
	/// </summary>
	public PowerUpHandler(float duration, UISprite countdownSprite, bool measuredInRows, PowerUpEffect effect, bool restartIfActive)
	{
		_duration = duration;
		_countdownSprite = countdownSprite;
		_restartIfActive = restartIfActive;
		_effect = effect;
		_measuredInRows = measuredInRows;
		showCountdown(false);
	}

	/// <summary>
	/// Active, or its effect is still fading out.
	/// </summary>
	public bool isActiveOrDissolving
	{
		get { return _active || (_effect != null && !_effect.isCompletelyDisabled); }
	}

	public void Activate()
	{
		if (_active && !_restartIfActive)
		{
			return;
		}

		_elapsed = 0;
		_lastTime = Time.time;
		showCountdown(true);

		if (!_active)
		{
			_active = true;
			if (_effect != null)
			{
				_effect.isEnabled = true;
			}
			if (Activated != null)
			{
				Activated(this, EventArgs.Empty);
			}
		}
	}

	public void Deactivate()
	{
		if (!_active)
		{
			return;
		}

		_active = false;
		showCountdown(false);
		if (_effect != null)
		{
			_effect.isEnabled = false;
		}
		if (Deactivated != null)
		{
			Deactivated(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// Counts the time (or rows) since the last call; true only on the call where it runs out.
	/// </summary>
	public bool checkElapsedAndUpdateCountdown(float now)
	{
		if (!_active)
		{
			return false;
		}

		float dt = now - _lastTime;
		_lastTime = now;
		if (_measuredInRows)
		{
			dt *= MovePlayer.TheInstance.Speed * MovePlayer.TheInstance.TimeManipulation;
		}
		_elapsed += dt;

		if (_elapsed >= _duration)
		{
			Deactivate();
			return true;
		}

		if (_countdownSprite != null)
		{
			_countdownSprite.alpha = 1 - _elapsed / _duration;
		}
		return false;
	}

	private void showCountdown(bool show)
	{
		if (_countdownSprite != null)
		{
			_countdownSprite.enabled = show;
			_countdownSprite.alpha = 1;
		}
	}
}
