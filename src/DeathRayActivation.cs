/*
 * Fires a death ray once per enable when the moving, living player reaches this row, passing z,
 * x+4, sound and prefab to GenerateCubes.
 */
using UnityEngine;

public class DeathRayActivation : MonoBehaviour {
	public AudioClip fireSound;
	public GameObject deathRayPrefab;
	private bool _fired;
	private Transform myTransform;
	private Transform playerTransform;

	// Use this for initialization
	void Awake () {
		myTransform = transform;
	}
	
	void Start () {
		playerTransform = MovePlayer.TheInstance.transform;
	}

	void OnEnable () {
		// Re-enabling lets it fire again.
		_fired = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (!_fired) {
			_fired = sameRowAsPlayer() && MovePlayer.TheInstance.isMoving && !MovePlayer.TheInstance.isDead;
			if (_fired) {
				GenerateCubes.TheInstance.activateDeathRay ((int)myTransform.position.z, (int)myTransform.position.x+4, fireSound, deathRayPrefab);
			}
		}
	}

	private bool sameRowAsPlayer () {
		// True from 0.4 before the row onward, e.g. player 9.7, row 10 gives -0.3.
		return  playerTransform.localPosition.z - myTransform.position.z > -0.4f;
	}
}
