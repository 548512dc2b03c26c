/*
 * A fixed obstacle that dissolves when the player hits it while allowed to destroy obstacles, or
 * when a shield touches it. Dissolving also asks the parent's LowerObstacles, if any, to empty
 * itself.
 */
using UnityEngine;

public class StaticObstacle : ObstacleBase {
	private DisintegrateMaterial disMat;
	private LowerObstacles lowerScript;

	void Start(){
		disMat = gameObject.GetComponent<DisintegrateMaterial>();
		lowerScript = transform.parent.gameObject.GetComponent<LowerObstacles>();
	}

	void OnTriggerEnter(Collider other) {
		int otherLayer = other.gameObject.layer;
		if(otherLayer == (int)Layers.Player){
			// The layer check means only an object still on the Obstacle layer is dissolved by the
			// player.
			if(MovePlayer.TheInstance.shouldDestroyObstacle () && gameObject.layer==(int)Layers.Obstacle){
				dissolve(true);
			}
		}else if(otherLayer == (int)Layers.Shield){
			// A shield hit dissolves without sound and sets the layer at once.
			dissolve (false, true);
		}
	}

	public override void dissolve(bool playSound, bool setLayerImmediately = false){
		disMat.disintegrate(playSound, setLayerImmediately);
		if(lowerScript!=null){
			lowerScript.makeEmptyIfActivated();
		}
	}

	public override void inPosition() {
	}
}
