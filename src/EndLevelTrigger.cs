using UnityEngine;

public class EndLevelTrigger : MonoBehaviour {

    /// <summary>
    /// Cleared on enable and start so that a pooled or moved trigger can fire again.
    /// </summary>
    private bool _used = false; //avoid playing sounds repeatedly if this still triggers
    private FadeInCheckpoint fadeScript;

    public AudioClip soundEffect;

	// Use this for initialization
	void Awake () {
        fadeScript = GetComponent<FadeInCheckpoint>();
	}

    //split objects have their animators moved, which can trigger these, so reset on activate
    void Start() {
        _used = false;
    }
	
	void OnTriggerEnter(Collider other) {
        if (!_used && !MovePlayer.TheInstance.isDead) {
            int layer = other.gameObject.layer;
            // Only an object on layer 9 ends the level.
            if (layer == (int)Layers.Player) {
                if (fadeScript) {
                    fadeScript.dissolve();
                }
                if (soundEffect) {
                    SoundMixer.TheInstance.playClip(soundEffect);
                    // Passes the clip length so level completion can wait for the sound to finish.
                    MovePlayer.TheInstance.levelCompleted(soundEffect.length);
                } else {
                    MovePlayer.TheInstance.levelCompleted(0f);
                }
                _used = true;
            }
        }
	}
    void OnEnable() {
        _used = false;
    }
}
