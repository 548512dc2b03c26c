/*
 * Opens URL_Android in the system browser, and falls back to URLToOpen when that field is empty.
 */
using UnityEngine;

public class ButtonOpenURL : MonoBehaviour {
	
	public string URLToOpen;
	public string URL_IOS;
	public string URL_Android;
	public string URL_WinPhone8;
	public string URL_Mac;
	private string _url;
	
	public void openURL() {
		_url = string.Empty;
		_url = URL_Android;
		if(string.IsNullOrEmpty(_url)) {
			_url = URLToOpen;
		}
		Application.OpenURL(_url);
	}
}
