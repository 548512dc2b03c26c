/*
 * Destroys the object when running on iOS matches ifIOS; setting ifIOS to false destroys it
 * everywhere except iOS.
 */
using UnityEngine;

public class DestoryIfIOS : MonoBehaviour {
    public bool ifIOS = true;

	// Use this for initialization
	void Start () {
        if (ifIOS == (Application.platform == RuntimePlatform.IPhonePlayer))
        {
			Destroy(gameObject);
        }
	}
}
