/*
 * On click, builds of the samsungGamepad type switch to the tab at confirmTabIndex, and every
 * other build quits the application.
 */
using UnityEngine;

public class ButtonQuit : MonoBehaviour {
	
	public int confirmTabIndex;
	
	public void OnClick () {
		if (CrossLevelVariables.instance.buildType == CrossLevelVariables.specialBuildType.samsungGamepad) {
			TabManager.instance.SwitchTab(confirmTabIndex);
		} else {
			Application.Quit ();
		}
	}
}
