/*
 * Assigns one fixed obstacle material, chosen by materialIndex, from the current difficulty
 * settings. It also gives any DisintegrateMaterial on the object the matching dissolve material.
 * Awake caches the components and Start applies the choice once, so later difficulty changes are
 * not picked up.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class SetFixedMaterialFromDifficulty : MonoBehaviour {
	
	private MeshRenderer myRenderer;
	private DisintegrateMaterial disintegrateScript;
	private DifficultySettings _currDiff;
	public int materialIndex;

	void Awake () {
		myRenderer = this.gameObject.GetComponent<MeshRenderer>();
		disintegrateScript = this.gameObject.GetComponent<DisintegrateMaterial>();
	}
	
	// Use this for initialization
	void Start () {
		setFixedMaterial();
	}
	private void setFixedMaterial() {
		if ( DifficultyManager.TheInstance != null ) {
			_currDiff = DifficultyManager.TheInstance.currentDifficultySettings;
			// materialIndex must be a valid index into staticObstacleMaterials. The disintegrate
			// array is checked on its own below, so it may be shorter.
			myRenderer.sharedMaterial = _currDiff.staticObstacleMaterials[ materialIndex ];
			
			if ( disintegrateScript != null && materialIndex < _currDiff.staticObstacleDisintegrateMaterials.Length ) {
				// Runs after the renderer is assigned, so the disintegrate script records the
				// difficulty material as its original rather than the material from the scene.
				disintegrateScript.SetOriginalMaterial( myRenderer.sharedMaterial );
				disintegrateScript.disintegrateMaterial = _currDiff.staticObstacleDisintegrateMaterials[ materialIndex ];
			}
		}
	}
}
