/*
 * On click, asks the tab manager to switch from tab myID to tab targetID.
 */
using UnityEngine;

public class mainMenuTabInfo : MonoBehaviour {
	
	public int myID;
	public int targetID;
	
	void OnClick()
	{
		mainMenuTabManager.instance.changeTab(myID, targetID);
	}
}
