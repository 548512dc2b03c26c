/*
 * A projectile grows from zero scale at a fixed local spot on its parent, then detaches and
 * travels along its own z axis until it is reset or dissolved. fire starts enableSphere, which
 * scales the ball up in timed steps, moves it up one level in the hierarchy and sets _moving so
 * Update translates it. A collision or cancelFire calls disintegrate, which runs disableSphere to
 * fade the ball on the fade material and then readyToFireAgain to hide and reset it. _fired blocks
 * a new shot until that reset, and lastFired sets a cooldown that shortens as player speed rises.
 */
using UnityEngine;
using System.Collections;

public class EnemySentinelBall : MonoBehaviour
{
	public float offset1 = -0.2f;
	public float offset2;
	public float step = .04f;
	public float rate = .02f;
	public string disintegrateProperty1 = "_Perc1";
	public string disintegrateProperty2 = "_Perc2";
	public float speed = -1f;
	public float fireRate = 16;
	public float maxScale = 0.3f;
	
	private float currValue1;
	private float currValue2;
	private Renderer myRenderer;
	private Collider myCollider;
	private Transform myTransform;
	private Vector3 originalPosition;
	public Material mainMaterial;
	public Material fadeMaterial;
	public AudioClip chargeSoundFX;
	public AudioClip fireSoundFX;
	public AudioClip collisionSoundFX;
	
	private bool _fired;
	private bool _moving;
	private Vector3 trans = Vector3.zero;
	private float _mspeed;
	private float lastFired;
	private Vector3 _currScale;
	
	private GameObject parentObject;

	
	void Awake(){
		myRenderer = renderer;
		myCollider = collider;
		myTransform = transform;
		originalPosition = myTransform.localPosition;
	}
	
	void OnEnable() {
		// Putting lastFired one fireRate in the past lets the first fire pass the cooldown check:
		// with fireRate 16 and Speed 8, Time.time + 16 > 2 holds.
		lastFired = -fireRate;
		readyToFireAgain();
	}
	

	
	void Update () {
		if (_moving) {
			trans.z = _mspeed * Time.deltaTime;
			myTransform.Translate(trans,Space.Self);
			// Once the ball is more than respawnRows behind the player's Row on world z, it resets
			// at once with no fade.
			if (myTransform.position.z < MovePlayer.TheInstance.Row - MovePlayer.TheInstance.respawnRows) {
				readyToFireAgain();
			}
		}
	}
	
	public void fire(Transform parent) {
		// With fireRate 16 and Speed 8, a new shot needs more than 2 seconds since the last one.
		if (!_fired && Time.time - lastFired > fireRate / MovePlayer.TheInstance.Speed) {
			// Stopping a running fade keeps it from calling readyToFireAgain in the middle of the
			// new charge.
			StopAllCoroutines();
			setParent(parent);
			StartCoroutine(enableSphere());
			_fired = true;
			_moving = false;
			lastFired = Time.time;
		}

	}
	
	public void cancelFire() {
		// Only a ball that is still charging dissolves here; a ball already in flight keeps going.
		if (_fired && !_moving) {
			disintegrate(false);
		}
	}
	
	private void setParent(Transform parent) {
		parentObject = parent.gameObject;
		myTransform.parent = parent;
		myTransform.localPosition = originalPosition;
	}

	IEnumerator enableSphere() {
		if (chargeSoundFX != null) {
			SoundMixer.TheInstance.playClip(chargeSoundFX);
		}
		myRenderer.sharedMaterial = mainMaterial;
		myRenderer.enabled = true;
		myCollider.enabled = true;
		while (_currScale.x < maxScale) {
			// Growth per tick is step * maxScale * TimeManipulation * Speed / 8. With step .04,
			// maxScale .3, TimeManipulation 1 and Speed 8, that is 0.012 per tick, so 25 waits of
			// rate seconds.
			_currScale.x += step * maxScale * MovePlayer.TheInstance.TimeManipulation * MovePlayer.TheInstance.Speed / 8f;
			if (_currScale.x > maxScale) {
				_currScale.x = maxScale;
			}
			_currScale.y = _currScale.z = _currScale.x;
			myTransform.localScale = _currScale;
			yield return new WaitForSeconds(rate);
		}
		// Reparenting to the grandparent means the ball stops following the object that fired it.
		myTransform.parent = myTransform.parent.parent;
		_moving = true;
		
		// The flight speed is fixed at launch, so later changes to player speed do not affect a
		// ball in flight.
		_mspeed = speed * MovePlayer.TheInstance.Speed * MovePlayer.TheInstance.TimeManipulation;
		if (fireSoundFX != null) {
			SoundMixer.TheInstance.playClip(fireSoundFX);
		}
	}

	IEnumerator disableSphere() {
		myCollider.enabled = false;

		currValue1 = offset1;
		currValue2 = offset2;
		myRenderer.sharedMaterial = fadeMaterial;
		// The fade ends as soon as either value reaches 1, so the smaller offset sets how long it
		// lasts.
		while (currValue1 < 1 && currValue2 < 1) {
			currValue1 += step * MovePlayer.TheInstance.TimeManipulation * MovePlayer.TheInstance.Speed / 8f;
			currValue2 += step * MovePlayer.TheInstance.TimeManipulation * MovePlayer.TheInstance.Speed / 8f;
			fadeMaterial.SetFloat(disintegrateProperty1, currValue1);
			fadeMaterial.SetFloat(disintegrateProperty2, currValue2);
			yield return new WaitForSeconds(rate);
		}
		myRenderer.enabled = false;
		readyToFireAgain();
	}
	
	private void readyToFireAgain() {
		_fired = false;
		_moving = false;
		myRenderer.enabled = false;
		myCollider.enabled = false;
		// The zero scale makes the next charge grow from nothing.
		_currScale = Vector3.zero;
	}
	
	public bool alreadyFired {
		get { return _fired; }
	}

	
	void OnTriggerEnter(Collider other) {
		int otherLayer = other.gameObject.layer;
		if (otherLayer == (int)Layers.Obstacle) {
			ObstacleBase[] otherObstacles = other.GetComponentsInChildren<ObstacleBase>();
			foreach (ObstacleBase otherObstacle in otherObstacles) {
				// The obstacle that fired the ball is skipped; every other obstacle hit dissolves,
				// and each one restarts the ball's fade.
				if (otherObstacle.gameObject != parentObject) {
					otherObstacle.dissolve(true, true);
					disintegrate(false);
				}
			}
		}
		else if (otherLayer == (int)Layers.Player) {
			if (MovePlayer.TheInstance.shouldDestroyObstacle()) {
				disintegrate(true);
			}
		}
		else if (otherLayer == (int)Layers.Shield) {
			disintegrate(true);
		}
	}
	
	private void disintegrate(bool playSound) {
		_moving = false;
		if (playSound) {
			SoundMixer.TheInstance.playClip(collisionSoundFX);
		}
		// Stopping coroutines ends a charge in progress, so enableSphere cannot set _moving after
		// the fade has begun.
		StopAllCoroutines();
		StartCoroutine(disableSphere());
	}
	
}
