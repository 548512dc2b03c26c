/*
 * Rolls the object's local Y angle toward straight, straight plus maxAngle or straight minus
 * maxAngle in timed steps scaled by the player's speed. Each request stops the running roll first,
 * so the latest call wins.
 */
using UnityEngine;
using System.Collections;

public class SteerShip : MonoBehaviour {
	
	public float maxAngle = 15f;
	public float baseStep = 1.0f;
	public float freq = 0.02f;
	
	void Start(){
		myTransform = gameObject.transform;
		rot = myTransform.localEulerAngles;
		// The starting Y angle is taken as straight, and every target is measured from it.
		_straightAngle = rot.y;
		_curr = _straightAngle;
	}

	public float CurrentAngle {
		get { return _curr; }
	}
	
	public void RollLeft(){
		StopAllCoroutines();
		// The step doubles when the ship is not straight, e.g. when swinging from right to left.
		StartCoroutine(rollToTargetAngle(_straightAngle+maxAngle, _curr != _straightAngle ? 2f*baseStep : baseStep));
	}
	
	public void RollRight() {
		StopAllCoroutines();
		StartCoroutine(rollToTargetAngle(_straightAngle-maxAngle, _curr != _straightAngle ? 2f*baseStep : baseStep));
	}
	
	public void GoStraight() {
		StopAllCoroutines();
		StartCoroutine(rollToTargetAngle(_straightAngle, 2f*baseStep));
	}
	
	public void Stop(){
		StopAllCoroutines();
	}
	
	
	/// <summary>
	/// Example: straight 0, maxAngle 15, baseStep 1, speed 1.5 gives 1.5 degrees per tick, ten
	/// ticks of freq seconds to reach 15.
	/// </summary>
	private IEnumerator rollToTargetAngle(float target, float step) {
		while(_curr!=target) {
			if(_curr>target){	
				 // Clamping to target makes the angle land on it exactly, which ends the
				 // inequality loop.
				 _curr = Mathf.Max(target, _curr - step * MovePlayer.TheInstance.Speed);
			} else if (_curr<target) {
				_curr = Mathf.Min(target, _curr + step * MovePlayer.TheInstance.Speed);
			}
			rot.y = _curr;
			myTransform.localEulerAngles = rot;
			yield return new WaitForSeconds(freq);
		}	
	}
	
	private Transform myTransform;
	private float _straightAngle;
	private float _curr;
	private Vector3 rot;
}
