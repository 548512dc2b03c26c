/*
 * Keeps the cylinder materials' texture and the toroide material's colour in step with the current
 * difficulty settings. It checks once when enabled and then every checkInterval seconds until
 * disabled.
 */
using UnityEngine;

public class SetCylinderColorFromDifficulty : MonoBehaviour {
	
	private DifficultyManager.DifficultyLevel _current = DifficultyManager.DifficultyLevel.medium;
	public Material toroideMaterial;
	public float checkInterval = 1.0f;
	
	/// <summary>
	/// Forces the first check to apply the settings even when the difficulty still equals the
	/// medium default held in _current.
	/// </summary>
	private bool _firstRun;
	private Texture2D _texture;
	
	void Awake() {
		_firstRun = true;
	}
	
	void OnEnable() {
		SetMeshFromDifficulty();
		// The repeat is invoked by method name, so renaming SetMeshFromDifficulty stops it without
		// any error; OnDisable cancels it with CancelInvoke.
		InvokeRepeating("SetMeshFromDifficulty", checkInterval, checkInterval );
	}
	
	private void SetMeshFromDifficulty() {
		if ( DifficultyManager.TheInstance != null ) {
			if (DifficultyManager.TheInstance.currentDifficulty != _current || _firstRun) {
				_current = DifficultyManager.TheInstance.currentDifficulty;
				
				
				_texture = DifficultyManager.TheInstance.currentDifficultySettings.cylinderTexture;
				foreach ( Material mat in DifficultyManager.TheInstance.currentDifficultySettings.cylinderMaterials ) {
					// These are shared material assets, so the new texture shows on every renderer
					// that uses them, not only on this object.
					mat.SetTexture ("_MainTex", _texture);
				}
				
				if (toroideMaterial != null)
					toroideMaterial.SetColor("_Color", DifficultyManager.TheInstance.currentDifficultySettings.toroideColor);
				
				_firstRun = false;
			}
		}
	}
	
	void OnDisable() {
		CancelInvoke();
	}

}
