/*
 * At Start, each material gets the extreme gradient texture on extreme difficulty and the normal
 * one otherwise, and its music float is set to zero. On extreme difficulty, Update keeps moving
 * that float through the range 0 to 1. textureProperties and musicProperties are indexed in
 * parallel with materialsToSet, so they need at least as many entries.
 */
using UnityEngine;

public class SetExtremeGradient : MonoBehaviour
{
	public Material[] materialsToSet;
	public string[] textureProperties;
	public Texture2D normalGradient;
	public Texture2D extremeGradient;
	public string[] musicProperties;
	public float cycleSpeed = 1f;
	
	private float currValue;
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
					case DifficultyManager.DifficultyLevel.extreme:
						materialsToSet[iter].SetTexture(textureProperties[iter], extremeGradient);
						break;
					default:
						materialsToSet[iter].SetTexture(textureProperties[iter], normalGradient);
						break;
				}
				materialsToSet[iter].SetFloat(musicProperties[iter], 0f);
				currValue = 0f;
				iter++;
			}
		}
	}
	
	void Update () {
		if (DifficultyManager.TheInstance != null && DifficultyManager.TheInstance.currentDifficulty == DifficultyManager.DifficultyLevel.extreme) {
			iter = 0;
			while (iter < materialsToSet.Length) {
				// currValue is shared and grows once per material inside the loop, so each
				// material gets a slightly different value and the cycle runs faster with more
				// materials.
				currValue += cycleSpeed * Time.deltaTime * MovePlayer.TheInstance.Speed * MovePlayer.TheInstance.TimeManipulation;
				if (currValue > 1f) {
					// Only the fraction is kept, so 1.3 wraps to 0.3.
					currValue -= Mathf.Floor(currValue);
				}
				materialsToSet[iter].SetFloat(musicProperties[iter], currValue);
				iter++;
			}
		}
	}
	
}
