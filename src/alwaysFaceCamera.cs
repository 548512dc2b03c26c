/*
 * Each frame, the object turns so its forward is opposite the camera's forward and its up matches
 * the camera's up, so it faces the camera. Camera.main is read once in Awake.
 */
using UnityEngine;

public class alwaysFaceCamera : MonoBehaviour
{
	private Camera mainCamera;
	private Transform myTransform;
	private Transform cameraTransform;
	
	void Awake(){
		myTransform = gameObject.transform;
		mainCamera = Camera.main;
		cameraTransform = mainCamera.transform;
	}
	
	void Update (){	 
		transform.LookAt(myTransform.position + cameraTransform.rotation * Vector3.back, cameraTransform.rotation * Vector3.up);		// -cameraTransform.forward -> Vector3.back
	}
}
