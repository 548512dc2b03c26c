/*
 * Loads the level named by CrossLevelVariables through the shared loading screen.
 */
using UnityEngine;

[AddComponentMenu("Avoid/Menu/Button Start")]
public class ButtonStart : MonoBehaviour {

	public void Begin() {
		loadingScreen.instance.loadLevel(CrossLevelVariables.instance.getLevelString(), true, true);
	}
}
