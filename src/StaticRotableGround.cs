/*
 * Ground piece whose parent can be turned 180 degrees about Y, with matching material offset
 * changes. Dissolving, positioning and boundaries have no effect on it.
 */
using UnityEngine;

public class StaticRotableGround : RollingObstacleBase {
	
	private Quaternion invertedRotation = Quaternion.Euler (new Vector3(0, 180, 0));
	private Transform parentTransform;
	private SetGroundMaterialFromDifficulty setGroundMaterialScript;

	void Awake(){
		// Lookups sit in Awake because OnEnable runs before Start and already uses them.
		parentTransform = gameObject.transform.parent.transform;
		setGroundMaterialScript = gameObject.GetComponentInChildren<SetGroundMaterialFromDifficulty>();
	}

	public override void dissolve(bool playSound, bool setLayerImmediately = false){
		
	}

	void OnEnable(){
		// Re-enabling resets the rotation and offset, so a previous invertDirection does not carry
		// over.
		parentTransform.localRotation = Quaternion.identity;
		if(setGroundMaterialScript){
			setGroundMaterialScript.restoreHalfOffset();
		}
	}

	public override void inPosition() {
		
	}

	public override void invertDirection() {
		parentTransform.localRotation = invertedRotation;
		if(setGroundMaterialScript){
			setGroundMaterialScript.invertHalfOffset();
		}
	}

	public override void setBoundaries(float left, float right, int width ) {
		
	}
}
