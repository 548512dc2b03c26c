/*
 * Starts an in-app purchase for the currently selected theme and can ask the theme-select keyboard
 * control to refresh which controls are enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonBuy : MonoBehaviour {
	
	private static Dictionary<string, int> cz;
	
	public void showBuyPopUp() {
		// Only the three listed theme names map to a product, so any other theme makes this call
		// do nothing.
		switch(CrossLevelVariables.instance.theme){
		case"laserdance":
			ServicesManager.instance.purchase(ServicesManager.AvoidIAP.laserDance, gameObject);
			break;
		case"synthrock":
			ServicesManager.instance.purchase(ServicesManager.AvoidIAP.synthRock, gameObject);
			break;
		case "minimal":
			ServicesManager.instance.purchase(ServicesManager.AvoidIAP.minimal, gameObject);
			break;
		}
	}
	
	public void refreshIAPStatus() {
		themeSelectKeyboardControl.instance.refreshHorizontalEnabled();
	}
}
