/*
 * At Start, the renderer gets the standard material when the cross-level additional effects flag
 * is on and the simple one when it is off; with no CrossLevelVariables instance, the current
 * material stays.
 */
using UnityEngine;

public class SetMaterialSimple : MonoBehaviour
{
	public Material standardMaterial;
	public Material simpleMaterial;
	private Renderer myRenderer;
	
	void Awake () {
		myRenderer = renderer;
	}

	void Start () {
		if (CrossLevelVariables.instance != null) {
			if (CrossLevelVariables.instance.additionalEffectsEnabled) {
				myRenderer.sharedMaterial = standardMaterial;
			}
			else {
				myRenderer.sharedMaterial = simpleMaterial;
			}
		}
	}
}
