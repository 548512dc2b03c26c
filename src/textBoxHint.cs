/*
 * Shows labelToWrite only while labeltoCheck reads exactly "|", checked at Start and on each
 * OnInput message.
 */
using UnityEngine;

public class textBoxHint : MonoBehaviour {
	public GameObject labelToWrite;
	public UILabel labeltoCheck;

	void OnInput(string text){
		if (labeltoCheck.text == "|") {
			labelToWrite.SetActive(true);
		}else{
			labelToWrite.SetActive(false);
		}
	}

	void Start(){
		if (labeltoCheck.text == "|") {
			labelToWrite.SetActive(true);
		}else{
			labelToWrite.SetActive(false);
		}
	}
}
