/*
 * Button action that passes its configured colorIndex to ShipsManager as the current color.
 */
using UnityEngine;

public class ButtonSelectColor : MonoBehaviour {

	public int colorIndex;
	
	public void selectColor() {
		ShipsManager.instance.setCurrentColor(colorIndex);
	}
	
}
