/*
 * Keeps this object's local x tied to one or two reference objects every frame, leaving y and z as
 * they are. It sits offset past the left one, offset short of the right one, or offset from their
 * midpoint.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Avoid/Menu/Reposition X")]
public class RepositionX : MonoBehaviour {
  public GameObject left;
  public GameObject right;
  public float offset;

  Vector3 newPosition;

  IEnumerator doReposition () {
    while (true) {
      reposition();
      yield return new WaitForSeconds(1.0f);
    }
  }
	
	// Update is called once per frame
	void Update () {
    reposition();
  }

  void reposition () {
    if (left != null && right == null) {
      newPosition = transform.localPosition;
      newPosition.x = left.transform.localPosition.x + offset;
      transform.localPosition = newPosition;
    } else if (left == null && right != null) {
      newPosition = transform.localPosition;
      newPosition.x = right.transform.localPosition.x - offset;
      transform.localPosition = newPosition;
    } else if (left != null && right != null) {
      newPosition = transform.localPosition;
      // With both set, x is the midpoint plus offset: left at -100, right at 300 and offset 10
      // give 110. With neither set, nothing moves.
      newPosition.x = (right.transform.localPosition.x + left.transform.localPosition.x)/2.0f + offset;
      transform.localPosition = newPosition;
    }
  }
}
