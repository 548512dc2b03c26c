/*
 * At startup, reads the current difficulty and loads that difficulty's texture set from Resources
 * by name. It also copies the difficulty's three speeds to the lasersRotation component on the
 * same object. The first three textures go into material slots _L1 to _L3, and the fallback
 * texture fills any slot the set does not reach.
 */
using UnityEngine;

public class setLasersFromDifficulty : MonoBehaviour {
	
	public Material lasersMaterial;
	lasersRotation rotationScript;
	public string[] easyTexturesResources;
	public string[] mediumTexturesResources;
	public string[] hardTexturesResources;
	public string[] extremeTexturesResources;
	
	public float easySpeed1 = 0.1f;
	public float easySpeed2 = -0.2f;
	public float easySpeed3 = 0.3f;
	public float mediumSpeed1 = 0.1f;
	public float mediumSpeed2 = -0.2f;
	public float mediumSpeed3 = 0.3f;
	public float hardSpeed1 = 0.1f;
	public float hardSpeed2 = -0.2f;
	public float hardSpeed3 = 0.3f;
	public float extremeSpeed1 = 0.1f;
	public float extremeSpeed2 = -0.2f;
	public float extremeSpeed3 = 0.3f;
	
	public Texture2D fallbackTexture;
	
	DifficultyManager.DifficultyLevel curDif;
	Texture2D[] curTexSet;
	/// <summary>
	/// This loop counter is a field shared by Start and setCurrentTextures. Start calls
	/// setCurrentTextures before its own loop, and that loop resets the counter to 0.
	/// </summary>
	int iter;

	// Use this for initialization
	void Start () {
		curDif = DifficultyManager.TheInstance.currentDifficulty;
		rotationScript = this.gameObject.GetComponent<lasersRotation>();
		// Any other difficulty value leaves the rotation speeds unchanged and the texture set
		// null.
		switch (curDif) {
			case DifficultyManager.DifficultyLevel.easy :
				setCurrentTextures(easyTexturesResources);
				rotationScript.speed1 = easySpeed1;
				rotationScript.speed2 = easySpeed2;
				rotationScript.speed3 = easySpeed3;
				break;
			case DifficultyManager.DifficultyLevel.medium :
				setCurrentTextures(mediumTexturesResources);
				rotationScript.speed1 = mediumSpeed1;
				rotationScript.speed2 = mediumSpeed2;
				rotationScript.speed3 = mediumSpeed3;
				break;
			case DifficultyManager.DifficultyLevel.hard :
				setCurrentTextures(hardTexturesResources);
				rotationScript.speed1 = hardSpeed1;
				rotationScript.speed2 = hardSpeed2;
				rotationScript.speed3 = hardSpeed3;
				break;
			case DifficultyManager.DifficultyLevel.extreme :
				setCurrentTextures(extremeTexturesResources);
				rotationScript.speed1 = extremeSpeed1;
				rotationScript.speed2 = extremeSpeed2;
				rotationScript.speed3 = extremeSpeed3;
				break;
		}

		for (iter = 0; iter < 3; iter++) {
			// Example: a set of two names fills _L1 and _L2 from the set and _L3 with the
			// fallback. A null or empty set gives all three slots the fallback. A name that does
			// not load as a Texture2D leaves a null entry, which is assigned as it is.
			if (curTexSet != null && curTexSet.Length > iter) {
				lasersMaterial.SetTexture("_L" + (iter + 1), curTexSet[iter]);
			} else {
				lasersMaterial.SetTexture("_L" + (iter + 1), fallbackTexture);
			}
		}
	}
	
	void setCurrentTextures(string[] resourcesList) {
		// A null or empty list leaves curTexSet as it was, which is null on this first call.
		if (resourcesList != null && resourcesList.Length > 0) {
			curTexSet = new Texture2D[resourcesList.Length];
			for (iter = 0; iter < resourcesList.Length; iter++) {
				curTexSet[iter] = Resources.Load(resourcesList[iter]) as Texture2D;
			}
		}
	}

}
