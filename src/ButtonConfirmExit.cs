/*
 * Quits the application when the button receives a click.
 */
using UnityEngine;

public class ButtonConfirmExit : MonoBehaviour {

	public void OnClick() {
		Application.Quit();
	}
}
