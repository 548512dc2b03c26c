/*
 * Moves this transform to a target pose. The first call snaps straight there. Later calls tween
 * position and rotation from the current pose, and the play direction alternates with each call.
 */
using UnityEngine;

public class backgroundCameraTweenManager : MonoBehaviour {

	TweenPosition myTP;
	TweenRotation myTR;
	Transform myTransform;
	
	bool forward;
	bool firstTime=true;

	void Awake () {
		forward=true;
		firstTime=true;
		myTransform=this.transform;
		myTP = GetComponent<TweenPosition>();
		myTR = GetComponent<TweenRotation>();
	}
	
	public void move (Vector3 targetPosition, Vector3 targetRotation) {
		if (firstTime)
		{
			myTransform.localPosition=targetPosition;
			myTransform.localRotation=Quaternion.Euler(targetRotation);
			
			firstTime=false;
		} else {
			if (forward)
			{
				myTP.from=myTransform.localPosition;
				myTR.from=myTransform.localRotation.eulerAngles;
				
				myTP.to=targetPosition;
				myTR.to=targetRotation;
			} else {
				// Playing in reverse runs from the to values back to the from values, so the two
				// are swapped here. The motion still goes from the current pose to the target.
				myTP.from=targetPosition;
				myTR.from=targetRotation;
				
				myTP.to=myTransform.localPosition;
				myTR.to=myTransform.localRotation.eulerAngles;
			}
			
			myTP.Play(forward);
			myTR.Play(forward);
			forward=!forward;
		}
	}
}
