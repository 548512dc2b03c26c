using UnityEngine;
using System.Collections;

/// <summary>
/// Keeps this object's x tied to left, right or their midpoint, plus offset; y and z are left as
/// they are.
/// </summary>
[AddComponentMenu("Avoid/Menu/Reposition X")]
public class RepositionX : MonoBehaviour {
  public GameObject left;
  public GameObject right;
  public float offset;

  Vector3 vect3;

  IEnumerator doReposition () {
    while (true) {
      reposition();
      yield return new WaitForSeconds(1.0f);
    }
  }
	
	// Update is called once per frame
	void Update () {
    // Runs every frame; doReposition is never started here, so the one-second polling loop only
    // runs if another script starts it.
    reposition();
  }

  void reposition () {
    if (left != null && right == null) {
      vect3 = transform.localPosition;
      vect3.x = left.transform.localPosition.x + offset;
      transform.localPosition = vect3;
    } else if (left == null && right != null) {
      vect3 = transform.localPosition;
      vect3.x = right.transform.localPosition.x - offset;
      transform.localPosition = vect3;
    } else if (left != null && right != null) {
      vect3 = transform.localPosition;
      // Example: left at -100, right at 300, offset 10 gives x = 110.
      vect3.x = (right.transform.localPosition.x + left.transform.localPosition.x)/2.0f + offset;
      transform.localPosition = vect3;
    }
  }
}
