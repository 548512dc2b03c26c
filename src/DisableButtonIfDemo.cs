/*
 * Each time the object is enabled, disables and greys its button during demo mode and re-enables
 * it otherwise.
 */
using UnityEngine;

public class DisableButtonIfDemo : MonoBehaviour
{
	private UIButton myButton;
	
	private void Awake()
	{
		myButton = gameObject.GetComponent<UIButton>();
	}
	
	private void OnEnable()
	{
		myButton.isEnabled = !CrossLevelVariables.instance.demoMode;
		myButton.UpdateColor(!CrossLevelVariables.instance.demoMode, true);
	}
}
