/*
 * At startup, scales the GUI texture to fill the screen height while keeping its width-to-height
 * ratio.
 */
using UnityEngine;

public class resizeTexture : MonoBehaviour {
	
	void Start () {
		GUITexture t = gameObject.guiTexture;
		float k = Screen.height/t.pixelInset.height;
		t.pixelInset = new Rect(0,0,t.pixelInset.width*k, Screen.height); 
	}
}
