/*
 * A vehicle obstacle stays idle until inPosition is called. After that, once the player is moving
 * and close enough on z, it drives along local z at a speed tied to player speed. driveAI chooses
 * a new lane only when the vehicle sits exactly on targetCol; otherwise Update slides x toward
 * targetCol and clamps it there. Each frame the vehicle also fires its child EnemySentinelBall
 * when it is in the player's column and ahead of the player, and it checks for leaving the road.
 * Collisions, falling off and dissolve all go through selfDestroy, which sets _finished so Update
 * does nothing until OnEnable resets the state.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyVehicle : ObstacleBase
{
	public float speed = 0.5f;
	public float horizontalSpeedRatio = 1f / 1.6f;
	public float steerDistMultiplier = 1.1f;
	public float ActivateDistance = 20f;
	
	private bool _active;
	private bool _finished;
	private bool _inPosition;
	private float _mspeed;
	private float _hspeed;

	private Transform myTransform;
	private Vector3 _localposition = new Vector3(0f,0.8f,0f);
	private Renderer myRenderer;
	private Transform playerTransform;
	public AudioClip activationSFX;
	
	private Vector3 _nextPos;
	private DisintegrateMaterial disMat;
	private EnemySentinelBall projectile;
	
	private RaycastHit _hit;
	private float _steerDist;
	private Vector3 _vectorForward;
	private bool _leftClear;
	private bool _rightClear;
	private float targetCol;
	public LayerMask driveLayerMask;
	public List<string> doNotPass;
	private float _distF, _distL, _distR;
	private int _prevDir;
	
	void Awake() {
		myTransform = transform;
		// The spawn local position is saved so OnEnable can put a reused vehicle back there.
		_localposition = myTransform.localPosition;
		myRenderer = renderer;
		if (myRenderer == null) {
			myRenderer = gameObject.GetComponentInChildren<Renderer>();
		}
		disMat = gameObject.GetComponentInChildren<DisintegrateMaterial>();
		projectile = gameObject.GetComponentInChildren<EnemySentinelBall>();
	}
		
	void Start(){
		playerTransform = MovePlayer.TheInstance.transform;
		_finished = false;
		_inPosition = false;
		_active = false;
		_prevDir = 0;
		// Making targetCol equal the current x means no sideways move happens until driveAI picks
		// a lane.
		targetCol = currentCol;
		// With the defaults, 1.1 / (1 / 1.6) = 1.76.
		_steerDist = steerDistMultiplier / horizontalSpeedRatio;
	}
	
	private void fireProjectile() {
		if (projectile != null) {
			projectile.fire(myTransform);
		}
	}
	
	void Update () 
	{
		if (_finished) {
			return;
		}
		if (_inPosition) {
			// condizione attivazione
			if (!_active && MovePlayer.TheInstance.isMoving) {
				// The vehicle at z 115 with the player's Row at 100 gives 15 < 20, so it
				// activates.
				if (myTransform.position.z - MovePlayer.TheInstance.Row < ActivateDistance) {
					_active = true;
					targetCol = currentCol;
					SoundMixer.TheInstance.playClip(activationSFX);
				}
			}
			
			if (_active && !MovePlayer.TheInstance.isDead) {
				_mspeed = speed * MovePlayer.TheInstance.Speed;
				// The clamps below land x exactly on targetCol, so this test becomes true only
				// once a lane change has finished.
				if (targetCol == currentCol) {
					driveAI(_mspeed);
				}
				// driveAI has already seen the speed without time manipulation; only the movement
				// uses the scaled value.
				_mspeed *= MovePlayer.TheInstance.TimeManipulation;
				_nextPos.x = myTransform.localPosition.x;

				if (targetCol != currentCol) {
					// Abs keeps the sideways speed positive even when the forward speed is
					// negative; the direction comes from the branches below.
					_hspeed = Mathf.Abs(_mspeed * horizontalSpeedRatio);
					if (targetCol > currentCol) {
						_nextPos.x += _hspeed * Time.deltaTime;
						// Clamping stops any overshoot past the target lane.
						if (_nextPos.x > targetCol) {
							_nextPos.x = targetCol;
						}
					}
					else {
						_nextPos.x -= _hspeed * Time.deltaTime;
						if (_nextPos.x < targetCol) {
							_nextPos.x = targetCol;
						}
					}
				}
				_nextPos.y = myTransform.localPosition.y;
				_nextPos.z = myTransform.localPosition.z + _mspeed * Time.deltaTime;
				// While the freeze power-up is active or dissolving, or the player is still moving
				// back after a respawn, the new position is dropped, so the vehicle stands still
				// and does not fire.
				if (!MovePlayer.TheInstance.powerUpFreeze.isActiveOrDissolving && !repositioningAfterRespawn()) {
					myTransform.localPosition = _nextPos;
					checkFall();
					
					// fire also applies its own cooldown, so passing this test does not promise a
					// shot.
					if (projectile != null && !projectile.alreadyFired && sameColumnAsPlayer() && aheadOfPlayer()) {
						fireProjectile();
					}
				}
			}
			
		}
	}
	
	private float currentCol {
		get {
			return myTransform.localPosition.x;
		}
	}

	private void driveAI(float currSpeed) {
		// The probe points along world z, forward or back with the sign of speed, and is 2 *
		// _steerDist long, which is 3.52 with the defaults.
		_vectorForward = Vector3.forward * (currSpeed > 0f ? 2f : -2f) * _steerDist;
		
		// getting distance to know where to go
		// distances are for normal raycasts, not raycast where going forward has been multiplierd by steerDist
		if (Physics.Raycast(myTransform.position, _vectorForward, out _hit, _vectorForward.magnitude, driveLayerMask) && !doNotPass.Contains(_hit.transform.name)) {
			// Steering is considered only when something on driveLayerMask lies within the probe
			// and its name is not in doNotPass; otherwise the vehicle keeps its lane.
			_distF = _hit.distance;
			if (Physics.Raycast(myTransform.position + Vector3.left, _vectorForward, out _hit, _vectorForward.magnitude, driveLayerMask)) {
				// Side lanes are probed from one unit left or right, and the distances are
				// floored. With no hit, 100 marks an open lane while x > -3.5, and 0 marks the
				// road edge.
				_distL = Mathf.Floor(_hit.distance);
			}
			else if (myTransform.position.x > -3.5f) {
				_distL = 100;
			}
			else {
				_distL = 0;
			}
			if (Physics.Raycast(myTransform.position + Vector3.right, _vectorForward, out _hit, _vectorForward.magnitude, driveLayerMask)) {
				_distR = Mathf.Floor(_hit.distance);
			}
			else if (myTransform.position.x < 3.5f) {
				_distR = 100;
			}
			else {
				_distR = 0;
			}
			
			// to see if there's anything on the two sides
			_leftClear = myTransform.position.x > -3.5f && !Physics.Raycast(myTransform.position, Vector3.left, out _hit, 1, driveLayerMask);
			// A side counts as clear only when x stays within ±3.5 and nothing on the mask lies
			// within one unit on that side.
			_rightClear = myTransform.position.x < 3.5f && !Physics.Raycast(myTransform.position, Vector3.right, out _hit, 1, driveLayerMask);
			
			if (Mathf.Abs(_distR - _distL) < 0.2f) {		// se le distanze sono molto simili, evito che ogni tanto faccia blink da una parte all'altra
				_distR = _distL;
			}
			
			// devo stabilire ora verso dove andare
			if (_distF < _steerDist) {		// obstacle in front < distance triggerd by changing track -> look for either left or right
				if (_leftClear && _rightClear) {		// both clear: pick one with more distance, or default one
					if ( _distR < _distL) {	// go left
						goLeft();
					}
					else if (_distR > _distL) {		// go right
						goRight();
					}
					else {	// se distanza destra = distanza sinistra, vado sempre nella direzione precedente
						goPrevDir();
					}
				}
				else if (_leftClear) {
					goLeft();
				}
				else if (_rightClear) {
					goRight();
				}
			}
			else if (_distL > _distR && _leftClear){
				goLeft();
			}
			else if (_distL < _distR && _rightClear) {
				goRight();
			}
			else if (_distL < 50 && _distR < 50) {	// voglio evitare che in caso peschi solo qua si vada a fare treno
				if (_leftClear && _rightClear) {
					goPrevDir();
				}
				else if (_leftClear) {
					goLeft();
				}
				else if (_rightClear) {
					goRight();
				}
			}
		}
	}
				
	private void goLeft() {
		// targetCol moves one whole unit per lane change with no bound here; checkFall handles a
		// vehicle that leaves the road.
		targetCol += -1;
		_prevDir = -1;
	}
				
	private void goRight() {
		targetCol += 1f;
		_prevDir = 1;
	}
	
	private void goPrevDir() {
		// The first tie with no history goes left: _prevDir 0 becomes -1, and targetCol 0 becomes
		// -1.
		if (_prevDir == 0) {
			_prevDir = -1;
		}
		targetCol += _prevDir;
	}
	

	void OnEnable() {
		_finished = false;
		_inPosition = false;
		_active = false;
		_prevDir = 0;
		// This restores the spawn position and visibility when a pooled vehicle is reused.
		myTransform.localPosition = _localposition;
		myRenderer.enabled = true;
	}

	public override void inPosition() {
		_inPosition = true;
	}
	

	void OnTriggerEnter(Collider other) {
		int otherLayer = other.gameObject.layer;
		if (otherLayer == (int)Layers.Obstacle || otherLayer == (int)Layers.Wall) {
			// The vehicle's own projectile passing through it is ignored; other obstacles and
			// walls destroy it.
			if (projectile == null || other.gameObject != projectile.gameObject) {
				selfDestroy(true, false);
			}
		}
		else if (otherLayer == (int)Layers.Player) {
			if (MovePlayer.TheInstance.shouldDestroyObstacle()) {
				selfDestroy(true, false);
			}
		}
		else if (otherLayer == (int)Layers.Shield) {
			// Shield contact destroys the vehicle silently and asks for the layer to change
			// immediately.
			dissolve(false, true);
		}
	}
	
	private void checkFall() {
		// Beyond ±4.5 world x the vehicle counts as fallen off the road.
		if (myTransform.position.x < -4.5f || myTransform.position.x > 4.5f){
			selfDestroy(true, false);
		}
	}
	
	
	public override void dissolve(bool playSound = true, bool setLayerImmediately = false) {
		selfDestroy(playSound, setLayerImmediately);
	}
	
	
	private void selfDestroy(bool playSound, bool setLayerImmediately) {
		_active = false;
		_finished = true;
		// The disintegration effect runs only while the object is still on the Obstacle layer.
		if (gameObject.layer == (int)Layers.Obstacle) {
			disMat.disintegrate(playSound, setLayerImmediately);
		}
		if (projectile != null) {
			// A ball that is still charging dissolves with its vehicle; a ball already launched
			// keeps flying.
			projectile.cancelFire();
		}
	}
	
	private bool sameColumnAsPlayer() {
		// This compares the player's local x with the vehicle's world x, using a tolerance of half
		// a unit.
		return Mathf.Abs(playerTransform.localPosition.x - myTransform.position.x) < 0.5f;
	}
	
	private bool aheadOfPlayer() {
		return playerTransform.localPosition.z < myTransform.position.z;
	}
	
	private bool repositioningAfterRespawn() {
		// This is true while the player's z is still short of the point where they died, that is,
		// while they move back after a respawn.
		return MovePlayer.TheInstance.diedAt > playerTransform.localPosition.z;
	}
	
}
