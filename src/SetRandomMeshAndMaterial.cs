/*
 * Gives a static obstacle a random mesh and a random material from the current difficulty
 * settings. When the object has a DisintegrateMaterial, it also gets the dissolve material that
 * matches the chosen material index. The random picks are made in both Start and OnEnable, so an
 * object that is disabled and enabled again gets a new look.
 */
using UnityEngine;

public class SetRandomMeshAndMaterial : MonoBehaviour {
	private DifficultySettings _currDiff;
	
	private MeshRenderer myRenderer;
	private MeshFilter myMesh;
	private DisintegrateMaterial disintegrateScript;
	
	private int _matIndex;

	void Awake () {
		myRenderer = this.gameObject.GetComponent<MeshRenderer>();
		myMesh = this.gameObject.GetComponent<MeshFilter>();
		disintegrateScript = this.gameObject.GetComponent<DisintegrateMaterial>();
	}
	
	// Use this for initialization
	void Start () {
		// On the first activation OnEnable has already run before Start, so the mesh and material
		// are picked twice and the second pick is the one kept.
		setRandomMesh();
		setRandomMaterial();
	}
	
	void OnEnable() {
		setRandomMesh();
		setRandomMaterial();
	}
	
	private void setRandomMesh() {
		if ( DifficultyManager.TheInstance != null ) {
			myMesh.sharedMesh = DifficultyManager.TheInstance.currentDifficultySettings.getRandomStaticObstacleMesh();
		}
	}
	
	private void setRandomMaterial() {
		if ( DifficultyManager.TheInstance != null ) {
			_currDiff = DifficultyManager.TheInstance.currentDifficultySettings;
			// The out index tells which slot was chosen, so the dissolve material can be taken
			// from the same slot of the parallel disintegrate array.
			myRenderer.sharedMaterial = _currDiff.getRandomStaticObstacleMaterial( out _matIndex );
			
			// An index past the end of the disintegrate array leaves the disintegrate script's
			// current setup unchanged.
			if ( disintegrateScript != null && _matIndex < _currDiff.staticObstacleDisintegrateMaterials.Length ) {
				disintegrateScript.SetOriginalMaterial( myRenderer.sharedMaterial );
				disintegrateScript.disintegrateMaterial = _currDiff.staticObstacleDisintegrateMaterials[ _matIndex ];
			}
		}
	}
}
