/*
 * While enabled, checks the difficulty at once and then every checkInterval seconds. It sets the
 * torus material color from the difficulty's settings whenever it differs from the last one seen.
 * _firstRun makes the first check that finds a DifficultyManager apply the color even when the
 * level matches the medium default.
 */
using UnityEngine;

public class setToroideColorFromDifficulty : MonoBehaviour {

	public Material toroideMaterial;
	DifficultyManager.DifficultyLevel _current = DifficultyManager.DifficultyLevel.medium;
	public float checkInterval = 1.0f;
	
	bool _firstRun;

	// Use this for initialization
	void Awake () {
	    _firstRun = true;
	}

    void OnEnable () {
		SetMeshFromDifficulty();
		InvokeRepeating("SetMeshFromDifficulty", checkInterval, checkInterval);
	}

	void SetMeshFromDifficulty()
	{
        if (DifficultyManager.TheInstance != null) {        
		    if(DifficultyManager.TheInstance.currentDifficulty != _current || _firstRun)
		    {
			    _current = DifficultyManager.TheInstance.currentDifficulty;
			    toroideMaterial.SetColor("_Color", DifficultyManager.TheInstance.currentDifficultySettings.toroideColor);
			    _firstRun = false;
		    }
        }
	}
	
	void OnDisable()
	{
		CancelInvoke();
	}
}
