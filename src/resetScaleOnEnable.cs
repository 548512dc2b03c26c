/*
 * Local position and scale are captured in Awake and restored on every enable, and the restored
 * scale is written to the log.
 */
using UnityEngine;

public class resetScaleOnEnable : MonoBehaviour
{
	private Transform myTransform;
	private Vector3 originalScale;
	private Vector3 originalPosition;
	
	void Awake () {
		myTransform = gameObject.transform;
		originalScale = myTransform.localScale;
		originalPosition = myTransform.localPosition;
	}
	
	void OnEnable () {
		if (myTransform != null) {
			myTransform.localPosition = originalPosition;
			myTransform.localScale = originalScale;
			Debug.Log(originalScale);
		}
	}
}
