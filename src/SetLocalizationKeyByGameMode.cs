/*
 * Chooses the UILocalize key from the current game mode each time the object is enabled, then
 * relocalizes the label.
 */
using UnityEngine;

[RequireComponent(typeof(UILocalize))]
public class SetLocalizationKeyByGameMode : MonoBehaviour {
    
    private UILocalize localizeScript;
    
    public string endlessKey;
    public string levelsKey;
    
    private string currKey;
    
	void Awake()
    {
        localizeScript = this.gameObject.GetComponent<UILocalize>();
    }

    void OnEnable()
    {
        // Any other mode leaves currKey as it was on the last enable, or null on the first.
        switch(CrossLevelVariables.instance.mode)
        {
        case CrossLevelVariables.gameMode.endless:
            currKey = endlessKey; break;
            
        case CrossLevelVariables.gameMode.story:
            currKey = levelsKey; break;
        }
        
        localizeScript.key = currKey;
        localizeScript.Localize();    
    }
}
