/*
 * Treats a preview and its two arrow buttons as one selectable unit. While the preview holds the
 * NGUI selection, the arrows show the hover color and their key bindings run. At any other time
 * they use the default color and their bindings are off. Selecting either arrow hands the
 * selection back to the preview. On mobile without a controller, it recolors its button for play
 * and disables itself.
 */
using UnityEngine;

public class previewArrows : MonoBehaviour {
	
	public Color playMobileColor;
	public Color defaultColor;
	public Color hoverColor;
	public UIButton leftArrow;
	myKeyBinding leftKB;
	public UIButton rightArrow;
	myKeyBinding rightKB;

	GameObject lastSelected;
	
	void OnEnable()
	{
		lastSelected = null;
		if (keyboardControlImprove.isMobile && !keyboardControlImprove.isControllerConnected) {
			GetComponent<UIButtonColor>().defaultColor = playMobileColor;
			GetComponent<UIButton>().UpdateColor(true,true);
			this.enabled = false;
		}
	}

	// Use this for initialization
	void Start () {
		leftKB = leftArrow.GetComponent<myKeyBinding>();
		rightKB = rightArrow.GetComponent<myKeyBinding>();
	}
	
	// Update is called once per frame
	void Update () {
		// Colors and bindings change only when the selection changes. Example: when an arrow is
		// selected, this frame switches the arrows off and moves the selection back to the
		// preview. The next frame sees the preview selected and switches them on again.
		if (lastSelected != UICamera.selectedObject) {
			if(UICamera.selectedObject == this.gameObject)
			{
				leftArrow.defaultColor = hoverColor;
				leftArrow.OnHover(true);
				rightArrow.defaultColor = hoverColor;
				rightArrow.OnHover(true);
				leftKB.enabled = true;
				rightKB.enabled = true;
			}
			else
			{
				leftArrow.defaultColor = defaultColor;
				leftArrow.OnHover(false);
				rightArrow.defaultColor = defaultColor;
				rightArrow.OnHover(false);
				leftKB.enabled = false;
				rightKB.enabled = false;
			}
		}
		lastSelected = UICamera.selectedObject;
		if (UICamera.selectedObject == leftArrow.gameObject || UICamera.selectedObject == rightArrow.gameObject)
		{
			UICamera.selectedObject = this.gameObject;
		}
	}
}
