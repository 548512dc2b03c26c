/*
 * Lets a selected NGUI slider be changed by holding an input axis, stepping every 0.1 s.
 */
using UnityEngine;
using System.Collections;

public class sliderKeyboardController : MonoBehaviour {
	public UISlider mySlider;
	public float step = 0.05f;
	public string axisName = "Vertical";
	private int state;
	
	// Use this for initialization
	void Start () {
		state = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(UICamera.selectedObject == gameObject) {
			// state stops the coroutine for the same direction from being restarted every frame
			// while the axis is held.
			if(Input.GetAxisRaw(axisName) > 0 && state != 1) {
				//increase value;
				state = 1;
				StopAllCoroutines();
				StartCoroutine(increaseValue());
			} else if(Input.GetAxisRaw(axisName) < 0 && state != -1) {
				//decrease value
				state = -1;
				StopAllCoroutines();
				StartCoroutine(decreaseValue());
			}
		} else {
			// Losing selection stops any stepping and resets state, so the next press starts
			// fresh.
			StopAllCoroutines();
			state = 0;
		}
	}
	
	IEnumerator increaseValue() {
		while(Input.GetAxisRaw(axisName) > 0) {
			// With a step of 0.05, holding for one second adds about 0.5.
			mySlider.value += step;
			yield return new WaitForSeconds(0.1f);
		}
		state = 0;
	}
	
	IEnumerator decreaseValue() {
		while(Input.GetAxisRaw(axisName) < 0) {
			mySlider.value -= step;
			yield return new WaitForSeconds(0.1f);
		}
		state = 0;
	}
}
