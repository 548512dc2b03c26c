/*
 * On Start and on every enable, the current difficulty settings supply a random static obstacle
 * material, which goes onto every child MeshRenderer. The index returned alongside it links that
 * material to a disintegrate material.
 */
using UnityEngine;

public class SetRandomObstacleMaterialMinimal : MonoBehaviour
{
	private DisintegrateMaterial[] disintegrateScripts;
	private MeshRenderer[] myRenderers;
	private DifficultySettings _currDiff;
	private int _matIndex;
	private Material _mat;
	
	void Awake () {
		myRenderers = gameObject.GetComponentsInChildren<MeshRenderer>();
		disintegrateScripts = gameObject.GetComponentsInChildren<DisintegrateMaterial>();
	}
	
	void Start () {
		setRandomMaterial();
	}
	
	void OnEnable () {
		setRandomMaterial();
	}
	
	private void setRandomMaterial () {
		if (DifficultyManager.TheInstance != null) {
			_currDiff = DifficultyManager.TheInstance.currentDifficultySettings;
			_mat = _currDiff.getRandomStaticObstacleMaterial(out _matIndex);
			foreach (MeshRenderer renderer in myRenderers) {
				renderer.sharedMaterial = _mat;
			} 
			// Only when a disintegrate material exists at that index do the child
			// DisintegrateMaterial scripts get the new original and disintegrate materials;
			// otherwise they keep their previous ones.
			if (_matIndex < _currDiff.staticObstacleDisintegrateMaterials.Length) {
				foreach (DisintegrateMaterial script in disintegrateScripts) {
					script.SetOriginalMaterial(_mat);
					script.disintegrateMaterial = _currDiff.staticObstacleDisintegrateMaterials[_matIndex]; 
				}
			}
		}
	}
}
