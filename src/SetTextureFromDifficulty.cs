/*
 * At Start, each material's texture property at an index is set to the texture at the same index
 * in the array for the current difficulty. textureProperties and all four texture arrays are
 * indexed in parallel with materialsToSet. A difficulty outside the four cases leaves the
 * materials unchanged, and nothing happens without a DifficultyManager.
 */
using UnityEngine;

public class SetTextureFromDifficulty : MonoBehaviour
{
	public Material[] materialsToSet;
	public string[] textureProperties;
	public Texture2D[] easyTextures;
	public Texture2D[] mediumTextures;
	public Texture2D[] hardTextures;
	public Texture2D[] extremeTextures;
	
	private int iter;
	
	// Use this for initialization
	void Start () {
		SetTexture();
	}
	
	private void SetTexture() {
		if (DifficultyManager.TheInstance != null) {
			iter = 0;
			while (iter < materialsToSet.Length) {
				switch (DifficultyManager.TheInstance.currentDifficulty) {
				case DifficultyManager.DifficultyLevel.easy:
					materialsToSet[iter].SetTexture(textureProperties[iter], easyTextures[iter]);
					break;
				case DifficultyManager.DifficultyLevel.medium:
					materialsToSet[iter].SetTexture(textureProperties[iter], mediumTextures[iter]);
					break;
				case DifficultyManager.DifficultyLevel.hard:
					materialsToSet[iter].SetTexture(textureProperties[iter], hardTextures[iter]);
					break;
				case DifficultyManager.DifficultyLevel.extreme:
					materialsToSet[iter].SetTexture(textureProperties[iter], extremeTextures[iter]);
					break;
				}
				iter++;
			}
		}
	}
	
}
