/*
 * The sound plays when the dome trigger meets an Obstacle-layer collider. A repeat entry by the
 * collider that last triggered it is ignored until clearLastCollided, which the vortex calls on
 * each enable. The vortex can also switch the collider on and off, which is skipped when none
 * exists.
 */
using UnityEngine;

public class playerVortexCollider : MonoBehaviour
{
	private Collider domeCollider;
	public AudioClip soundFX;
	
	private Collider _lastCollided;
	
	void Awake () {
		domeCollider = gameObject.collider;
	}
	
	public void clearLastCollided() {
		_lastCollided = null;
	}
	
	public void SetCollider(bool enabled) {
		if (domeCollider != null) {
			domeCollider.enabled = enabled;
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if (other != _lastCollided && other.gameObject.layer == (int)Layers.Obstacle) {
			_lastCollided = other;
			if (soundFX != null) {
				SoundMixer.TheInstance.playClip(soundFX);
			}
		}
	}
}
