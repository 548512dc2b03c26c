/*
 * Shows a star as unlit, lit or platinum by setting the colour of the UISprite on the same object.
 */
using UnityEngine;

public class VictoryStar : MonoBehaviour {
	
	public Color unlitColor = new Color(1,1,1,1);
    public Color litColor = new Color(0.68f,1,0,1); //Green color
    public Color platinumColor = new Color(0,1,1,1); //cyan
    
    private UISprite mySprite;
    
	// Use this for initialization
	void Awake () {
		mySprite = this.gameObject.GetComponent<UISprite>();
        // The star starts unlit when created, so a caller only needs to call turnOn.
        turnOff();
	}
	
	public void turnOn(bool platinum)
    {
        // Platinum uses the cyan colour instead of the green lit colour.
        if(platinum){
            mySprite.color = platinumColor;
        } else {
            mySprite.color = litColor;
        }
    }
    
    public void turnOff()
    {
        mySprite.color = unlitColor;
    }
}
