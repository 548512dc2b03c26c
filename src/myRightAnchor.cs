/*
 * Pins this object's world x to the right edge of the NGUI view every frame. The position comes
 * from the first UIRoot's manual height, the screen aspect and the camera viewport, plus however
 * far the parent has moved in x since Start.
 */
using UnityEngine;

public class myRightAnchor : MonoBehaviour {
  Transform myTransform;
  Vector3 newPosition;
  float ratio;
  float manualHeight;
  Transform root;
  Camera NGUICamera;
  float parentOffset;
  float currentParentOffset;

  void Start () {
    myTransform = transform;
    manualHeight = UIRoot.list[0].manualHeight;
    root = UIRoot.list[0].transform;
    parentOffset = myTransform.parent.transform.localPosition.x;
    NGUICamera = NGUITools.FindCameraForLayer(gameObject.layer);
    Reposition();
  }

  void Update () {
    Reposition();
  }

  void Reposition () {
    ratio = Screen.width * NGUICamera.rect.width / (Screen.height * NGUICamera.rect.height);
    newPosition = myTransform.position;
    // manualHeight 720 on a full-width 16:9 viewport gives ratio 1.78 and 720*1.78/2 = 640 units,
    // which the root's scale then converts to world space.
    newPosition.x = manualHeight*ratio/2 * root.localScale.x * (1.0f/NGUICamera.rect.width);
    currentParentOffset = myTransform.parent.transform.localPosition.x;
    newPosition.x += (currentParentOffset-parentOffset) * root.localScale.x;
    myTransform.position = newPosition;
  }

  void resolutionChanged () {
    Reposition();
  }
}
