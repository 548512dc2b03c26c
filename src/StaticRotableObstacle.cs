/*
 * An obstacle that dissolves on player or shield contact and can turn its parent 180 degrees about
 * Y. Turning also inverts the half offset of every SetGroundMaterialFromDifficulty under the
 * parent, siblings included. OnEnable undoes both, so each enable starts unturned.
 */
using UnityEngine;

public class StaticRotableObstacle : RollingObstacleBase {
	
	private DisintegrateMaterial disMat;
	private Quaternion invertedRotation = Quaternion.Euler (new Vector3(0, 180, 0));
	private Transform parentTransform;
	private SetGroundMaterialFromDifficulty[] setGroundMaterialScripts;

	void Awake(){
		parentTransform = gameObject.transform.parent.transform;
		// Done in Awake, not Start, because OnEnable runs between the two and iterates these
		// scripts.
		setGroundMaterialScripts = parentTransform.GetComponentsInChildren<SetGroundMaterialFromDifficulty>();
	}

	void Start(){
		disMat = gameObject.GetComponent<DisintegrateMaterial>();
	}
	
	void OnTriggerEnter(Collider other) {
		int otherLayer = other.gameObject.layer;
		if(otherLayer == (int)Layers.Player){
			// The player dissolves it only while MovePlayer allows destroying obstacles and this
			// object is still on the Obstacle layer.
			if(MovePlayer.TheInstance.shouldDestroyObstacle() && gameObject.layer==(int)Layers.Obstacle){
				dissolve(true);
			}
		}else if(otherLayer == (int)Layers.Shield){
			// Shield contact dissolves silently and sets the layer immediately.
			dissolve (false, true);
		}
	}
	
	public override void dissolve(bool playSound, bool setLayerImmediately = false){
		disMat.disintegrate(playSound, setLayerImmediately);
	}

	void OnEnable(){
		parentTransform.localRotation = Quaternion.identity;
		foreach(SetGroundMaterialFromDifficulty script in setGroundMaterialScripts){
			script.restoreHalfOffset();
		}
	}
	
	public override void inPosition() {

	}

	public override void invertDirection() {
		parentTransform.localRotation = invertedRotation;
		foreach(SetGroundMaterialFromDifficulty script in setGroundMaterialScripts){
			script.invertHalfOffset();
		}

	}

	public override void setBoundaries(float left, float right, int width ) {
		
	}
}
