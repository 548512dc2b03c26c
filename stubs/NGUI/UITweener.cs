// Replaces NGUI: UITweener, the base of tweens that run a factor from 0 to 1 over simulated time (a small working replacement, not the library).
using UnityEngine;

/// <summary>
/// While enabled the factor moves toward 1 (forward) or 0 (reverse) at 1/duration a second, in
/// real (unscaled) time. Once stops at the end and
/// disables the tween; PingPong turns round at each end and goes on.
/// </summary>
public abstract class UITweener : MonoBehaviour {

	public enum Style { Once, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;

	protected float mFactor;
	protected int mDirection = 1;
	float mLastRealTime;

	protected virtual void OnEnable() {
		mLastRealTime = Time.realtimeSinceStartup;
	}

	protected virtual void Update() {
		float now = Time.realtimeSinceStartup;
		float delta = now - mLastRealTime;
		mLastRealTime = now;
		mFactor += (duration > 0f ? delta / duration : 1f) * mDirection;
		if (style == Style.PingPong) {
			if (mFactor > 1f) { mFactor = 2f - mFactor; mDirection = -1; }
			else if (mFactor < 0f) { mFactor = -mFactor; mDirection = 1; }
			Sample(Mathf.Clamp01(mFactor));
		} else if ((mDirection > 0 && mFactor >= 1f) || (mDirection < 0 && mFactor <= 0f)) {
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor);
			enabled = false;
		} else {
			Sample(mFactor);
		}
	}

	/// <summary>
	/// Plays from where the factor is now, toward the end (forward) or the start (reverse).
	/// </summary>
	public void Play(bool forward) {
		mDirection = forward ? 1 : -1;
		enabled = true;
	}

	/// <summary>
	/// Back to `from` (factor 0, forward) at once, so the next Play(true) runs the whole way.
	/// </summary>
	public void Reset() {
		mFactor = 0f;
		mDirection = 1;
		Sample(0f);
	}

	protected abstract void Sample(float factor);
}
