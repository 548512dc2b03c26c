using UnityEngine;
using System.Collections;

/// <summary>
/// The ship's engine trail: its length follows the speed, stretches briefly on a boost and goes out
/// when the ship is lost.
/// </summary>
public class PlayerTrail : MonoBehaviour
{
	public Renderer trailRenderer;
	/// <summary>
	/// Trail length (local z scale) per unit of length asked for.
	/// </summary>
	public float lengthScale = 0.25f;
	/// <summary>
	/// Length change a second when growing or shrinking toward the target.
	/// </summary>
	public float lengthChangeRate = 4f;
	public float boostFactor = 1.5f;
	public float boostTime = 0.5f;

	private Transform myTransform;
	private float _length;
	private float _target;
	private float _boost = 1;

	void Awake()
	{
		myTransform = transform;
	}

	void Update()
	{
		if (_length != _target)
		{
			float step = lengthChangeRate * Time.deltaTime;
			_length = _length < _target ? Mathf.Min(_target, _length + step) : Mathf.Max(_target, _length - step);
		}
		apply();
	}

	private void apply()
	{
		Vector3 s = myTransform.localScale;
		s.z = _length * _boost * lengthScale;
		myTransform.localScale = s;
	}

	public void setLengthNow(float length)
	{
		trailRenderer.enabled = true;
		_length = _target = length;
		apply();
	}

	public void setLength(float length)
	{
		trailRenderer.enabled = true;
		_target = length;
	}

	public void boostEffect()
	{
		StopAllCoroutines();
		StartCoroutine(boost());
	}

	private IEnumerator boost()
	{
		_boost = boostFactor;
		yield return new WaitForSeconds(boostTime);
		_boost = 1;
	}

	public void turnOff()
	{
		StopAllCoroutines();
		_boost = 1;
		_length = _target = 0;
		apply();
		trailRenderer.enabled = false;
	}
}
