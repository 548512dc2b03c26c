/*
 * A click sets the current menu index, and the back key changes menu to that same index.
 */
using UnityEngine;

public class menuNavigatorNext : MonoBehaviour {

	public int nextMenuIndex;

	void OnClick () {
		menuNavigationManager.instance.currentMenu = nextMenuIndex;
	}

	public void backKeyPressed () {
		menuNavigationManager.instance.changeMenu(nextMenuIndex);
	}
}
