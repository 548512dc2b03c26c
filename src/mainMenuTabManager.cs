/*
 * Switches main-menu panels by playing the current panel's tween backwards, waiting for it to
 * finish, and swapping which panel is active. It then focuses the next panel's starting button and
 * plays that panel's tween forward. The acting flag keeps only one switch coroutine running, and
 * requests made while it runs only update the stored IDs.
 */
using UnityEngine;
using System.Collections;

public class mainMenuTabManager : MonoBehaviour {
	
	public static mainMenuTabManager instance;
	public UITweener[] panels;
	
	int cID;
	int nID;
	
	public GameObject[] startingButtons;

	public bool acting;
	
	void Awake()
	{
		Screen.showCursor = true;
		instance = this;
		acting = false;
	}
	void Start()
	{
		if (!keyboardControlImprove.isMobile || keyboardControlImprove.isControllerConnected) {
			UICamera.selectedObject = startingButtons[0];
		}
	}
	
	public void changeTab(int currentID, int nextID)
	{
		nID = nextID;
		cID = currentID;
		if (!acting) {
			acting = true;
			StartCoroutine(act());
		}
	}

	IEnumerator act() {
		panels[cID].Play(false);
			// Waits in 0.02 s steps until the tweener is disabled, which marks the end of its
			// tween.
			while(panels[cID].enabled)
			{
				yield return new WaitForSeconds(0.02f);
			}
		panels[cID].gameObject.SetActive(false);		
		panels[nID].gameObject.SetActive(true);
		// Focus buttons are optional: an ID past the array or a null entry leaves the selection
		// unchanged.
		if (startingButtons.Length > nID && startingButtons[nID] != null) {
			if (!keyboardControlImprove.isMobile || keyboardControlImprove.isControllerConnected) {
				UICamera.selectedObject = startingButtons[nID];
			}
		}
		panels[nID].Play(true);
			while(panels[nID].enabled)
			{
				yield return new WaitForSeconds(0.02f);
			}
		acting = false;
	}
}
