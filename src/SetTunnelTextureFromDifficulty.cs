/*
 * At Start, the current difficulty's cylinder texture goes into the _MainTex slot of the assigned
 * material, which changes it for every renderer using that material; without a DifficultyManager,
 * nothing changes.
 */
using UnityEngine;

public class SetTunnelTextureFromDifficulty : MonoBehaviour
{
	public Material toroideMaterial;
	private Texture2D _texture;
	
	// Use this for initialization
	void Start () {
		SetTextureFromDifficulty();
	}
	
	private void SetTextureFromDifficulty() {
		if (DifficultyManager.TheInstance != null) {
			_texture = DifficultyManager.TheInstance.currentDifficultySettings.cylinderTexture;
			toroideMaterial.SetTexture("_MainTex", _texture);
		}
	}
	
}
