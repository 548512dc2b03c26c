using UnityEngine;

public class TestLanguage : MonoBehaviour {
	
    private int curr;
    
	// Use this for initialization
	void Start () {
		curr = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.L)) {
            switchLanguage();
        }
	}
    
    void switchLanguage()
    {
        // Wraps to the first language after the last.
        curr = (curr+1) % Localization.instance.languages.Length;
        Localization.instance.currentLanguage = Localization.instance.languages[curr].name;
    }
}
