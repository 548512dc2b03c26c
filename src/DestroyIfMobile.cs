/*
 * Destroys the object when mobile status matches ifMobile; setting ifMobile to false removes it on
 * desktop instead.
 */
using UnityEngine;

public class DestroyIfMobile : MonoBehaviour {
    public bool ifMobile = true;

	// Use this for initialization
	void Start () {
        if (ifMobile == keyboardControlImprove.isMobile)
        {
			Destroy(gameObject);
        }
	}
}
