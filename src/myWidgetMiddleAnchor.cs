/*
 * Each LateUpdate sets local x to half the containing widget's width, negated when rightPivot is
 * set, keeping the y and z read in Awake.
 */
using UnityEngine;

public class myWidgetMiddleAnchor : MonoBehaviour {
  public UIWidget containingWidget;
  Transform myTransform;
  public bool rightPivot;
  Vector3 pos;
  float offset;

  void Awake () {
    myTransform = transform;
    pos = myTransform.localPosition;
  }
	
  void reposition () {
    offset = containingWidget.width/2;
    if (rightPivot) {
      pos.x = -offset;
    } else {
      pos.x = offset;
    }
    myTransform.localPosition = pos;
  }

  void LateUpdate () {
    reposition();
  }
}
