/*
 * A power-up effect of spinning balls and a dome collider. Setting isEnabled to true restarts
 * coroutines that fade the balls in by lowering two shader values and grow the scale from zero.
 * Setting it to false fades them out by raising both values to 1, then hides the renderers, turns
 * off the collider and restores the starting rotation and position. The values persist in
 * currValue1 and currValue2, so a fade that is cut short continues from where it stopped.
 */
using UnityEngine;
using System.Collections;

public class playerVortex : PowerUpEffect
{
	public float offset1 = -0.2f;
	public float offset2;
	public float step = .04f;
	public float rate = .02f;
	public string disintegrateProperty1 = "_Perc1";
	public string disintegrateProperty2 = "_Perc2";
	public float rotationSpeed;
	public Vector3 rotationAxis = Vector3.up;
	public float maxScale = 1f;
	public float minScale;
	public float scaleStep = 0.02f;
	
	private float currValue1;
	private float currValue2;
	private Transform myTransform;
	private Quaternion originalRotation;
	private Vector3 originalPosition;
	public playerVortexBall[] balls;
	public playerVortexCollider dome;
	public Material mainMaterial;
	public Material fadeMaterial;
	
	private bool _enabled;
	public override bool isEnabled {
		get { return _enabled; }
		set
		{
			if (value != _enabled) {
				StopAllCoroutines();
				_enabled = value;
				if (value) {
					// While fading out, isCompletelyDisabled stays false, so Update keeps spinning
					// until disableSphere ends and sets it back to true.
					isCompletelyDisabled = true;
					StartCoroutine(enableSphere());
					StartCoroutine(scaleVortex());
				}
				else {
					isCompletelyDisabled = false;
					// Zeroing the stored scale lets the next enable run the growth in scaleVortex;
					// the visible scale stays as it is during the fade-out.
					_currScale = Vector3.zero;
					StartCoroutine(disableSphere());
				}
			}
		}
	}
	
	private Vector3 _currScale;
	
	void Start () {
		myTransform = transform;
		originalRotation = myTransform.localRotation;
		originalPosition = myTransform.localPosition;
		setRenderersAndColliders(false);
		isCompletelyDisabled = true;
		_enabled = false;
		// With offsets 0 and -0.2, the values start at 1 and 1.2, which is the fully faded state.
		currValue1 = 1 - offset2;
		currValue2 = 1 - offset1;
		fadeMaterial.SetFloat(disintegrateProperty1, currValue1);
		fadeMaterial.SetFloat(disintegrateProperty2, currValue2);
		_currScale = Vector3.zero;
	}
	
	void Update() {
		if (_enabled || !isCompletelyDisabled) {
			if (rotationSpeed != 0f) {
				myTransform.Rotate(rotationAxis, rotationSpeed * Time.deltaTime * MovePlayer.TheInstance.TimeManipulation * MovePlayer.TheInstance.Speed);
			}
		}
	}
	
	private void setRenderersAndColliders(bool enabled) {
		foreach (playerVortexBall ball in balls) {
			ball.SetRenderer(enabled);
		}
		dome.SetCollider(enabled);
	}
	
	private void setMaterials (Material m) {
		foreach (playerVortexBall ball in balls) {
			ball.SetMaterial(m);
		}
	}
	
	private void clearLastCollided() {
		dome.clearLastCollided();
	}
	
	IEnumerator enableSphere() {
		clearLastCollided();
		setRenderersAndColliders(true);
		setMaterials(fadeMaterial);
		// Both values must reach 0; from 1.2 with step .04 and TimeManipulation 1, that takes 30
		// ticks.
		while (currValue1 > 0 || currValue2 > 0) {
			currValue1 -= step * MovePlayer.TheInstance.TimeManipulation;
			currValue2 -= step * MovePlayer.TheInstance.TimeManipulation;
			fadeMaterial.SetFloat(disintegrateProperty1, currValue1);
			fadeMaterial.SetFloat(disintegrateProperty2, currValue2);
			yield return new WaitForSeconds(rate);
		}
		setMaterials(mainMaterial);
	}

	IEnumerator disableSphere() {
		setMaterials(fadeMaterial);
		// The fade-out runs until both values reach 1, and unlike the scale it ignores player
		// speed.
		while (currValue1 < 1 || currValue2 < 1) {
			currValue1 += step * MovePlayer.TheInstance.TimeManipulation;
			currValue2 += step * MovePlayer.TheInstance.TimeManipulation;
			fadeMaterial.SetFloat(disintegrateProperty1, currValue1);
			fadeMaterial.SetFloat(disintegrateProperty2, currValue2);
			yield return new WaitForSeconds(rate);
		}
		setRenderersAndColliders(false);
		isCompletelyDisabled = true;
		myTransform.localRotation = originalRotation;
		myTransform.localPosition = originalPosition;
	}
	
	IEnumerator scaleVortex() {
		// Growth only starts from zero scale; any other scale is left as it is.
		if (_currScale.x == 0) {
			
			while (_currScale.x < maxScale){
				// With scaleStep .02, maxScale 1, TimeManipulation 1 and Speed 8, the scale grows
				// 0.02 per tick, so it takes 50 ticks.
				_currScale.x += scaleStep * maxScale * MovePlayer.TheInstance.TimeManipulation * MovePlayer.TheInstance.Speed / 8f;
				if (_currScale.x > maxScale) {
					_currScale.x = maxScale;
				}
				_currScale.y = _currScale.z = _currScale.x;
				myTransform.localScale = _currScale;
				yield return new WaitForSeconds(rate);
			}
		}
	}
}
