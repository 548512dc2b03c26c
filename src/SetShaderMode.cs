/*
 * Turns a shader keyword on or off across a set of shared materials. At Awake it switches to the
 * simple variant when the cross-level settings have additional effects turned off.
 */
using UnityEngine;

public class SetShaderMode : MonoBehaviour {
	
	public Material[] materials;
	public string keyword = "SIMPLE";
	
	void Awake () {
		// Without the cross-level settings object the materials keep whatever keyword state they
		// already have.
		if (CrossLevelVariables.instance != null) {
			ActivateSimplifiedShaders(!CrossLevelVariables.instance.additionalEffectsEnabled);
		}
	}
	
	public void ActivateSimplifiedShaders(bool simple)
	{
		foreach ( Material mat in materials ) {
			if ( simple )
			{
				mat.EnableKeyword( keyword );
			}
			else
			{
				mat.DisableKeyword( keyword );
			}
		}
	}
}
