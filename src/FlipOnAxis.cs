using UnityEngine;

public class FlipOnAxis : MonoBehaviour {

    public Vector3 flipRotation = new Vector3(0f, 90f, 0f);
    public bool resetRotation = true;   //not sure why this is off, except for worm tiles

    Quaternion _originalRotation;
	Transform myTransform;

	// Use this for initialization
    void Awake() {
		myTransform = gameObject.transform;
        _originalRotation = myTransform.localRotation;
    }

    public void Flip(bool flipped) {
        if (flipped) {
			// Rotates relative to the current rotation, so flipping twice without a reset adds 180
			// degrees.
			myTransform.Rotate(flipRotation);
        }
    }

	void OnDisable() {
		// Rotation is restored only when odd-tile flipping is on, so a reused tile starts
		// unflipped.
		if (resetRotation && DifficultyManager.TheInstance.flipOddTiles) {
			myTransform.localRotation = _originalRotation;
		}
	}
}
