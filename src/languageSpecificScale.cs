/*
 * Applies a per-language local scale from the parallel arrays language, xScale and yScale, and
 * changes the box collider size with it. Only the first matching entry is used. With no match, the
 * scale and size captured in Start are restored. It runs again on every re-enable after the first
 * Start.
 */
using UnityEngine;

public class languageSpecificScale : MonoBehaviour {
  public string[] language;
  public float[] xScale;
  public float[] yScale;
  Vector3 originalScale;
  Vector3 modScale;
  Vector3 originalColliderSize;
  Vector3 modColliderSize;
  bool started;
  Transform myTransform;
  BoxCollider myCollider;

  int i;

	// Use this for initialization
  void Start () {
    myTransform =  transform;
    myCollider = (BoxCollider) collider;

    originalScale = myTransform.localScale;
    originalColliderSize = myCollider.size;

    setCorrectScale();

    started = true;
	}

  void OnEnable () {
    if (started) {
      setCorrectScale();
    }
  }

  void setCorrectScale () {
    for (i=0; i<language.Length; i++) {
      if (Localization.instance.currentLanguage == language[i]) {
        modScale = originalScale;
        modScale.x = xScale[i]; modScale.y = yScale[i];
        myTransform.localScale = modScale;
        
        modColliderSize = originalColliderSize;
        // The size is multiplied by the original scale over the new one: size 200, original x
        // scale 1 and new scale 0.5 give 400.
        modColliderSize.x = modColliderSize.x * originalScale.x / xScale[i];
        modColliderSize.y = modColliderSize.y * originalScale.y / yScale[i];
        myCollider.size = modColliderSize;
        return;
      }
    }
    myTransform.localScale = originalScale;
    myCollider.size = originalColliderSize;
  }

}
