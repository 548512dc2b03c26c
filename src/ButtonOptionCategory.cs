/*
 * Selects an options category tab and moves the shared arrow beside this button; pressing Enter
 * then hands keyboard focus to selectOnEnter.
 */
using UnityEngine;

[AddComponentMenu("Avoid/Menu/Button Option Category")]
public class ButtonOptionCategory : MonoBehaviour {
	public int optionID;
	public bool startSelected;
	public Transform arrow;
	private Vector3 arrowPosition;
	public GameObject selectOnEnter;
	public float arrowOffset;
	
	void Start() {
		if(startSelected) {
			selectOption();
		}
	}
	
	public void selectOption() {
		// Without an OptionTabManager the arrow still moves, but no tab changes.
		if(OptionTabManager.instance != null){
			OptionTabManager.instance.selectTab(optionID);
		}
		positionArrow();
	}
	
	void positionArrow() {
		arrow.gameObject.SetActive(true);
		arrowPosition = arrow.localPosition;
		// Only y changes: the arrow keeps its x and z and sits arrowOffset from this button's
		// local y.
		arrowPosition.y = transform.localPosition.y + arrowOffset;
		arrow.localPosition = arrowPosition;
	}
	
	public void OnKeyboardSelect() {
		selectOption();
	}
	
	void OnKey(KeyCode key) {
		if(key == KeyCode.Return) {
			if(UICamera.selectedObject == gameObject) {
				UICamera.selectedObject = selectOnEnter;
			}
		}
	}
}
