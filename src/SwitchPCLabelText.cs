/*
 * On a Windows player the attached label shows PCText; on other platforms the thanks block moves
 * to x 0 and the publishing block is hidden.
 */
using UnityEngine;

public class SwitchPCLabelText : MonoBehaviour {
  public string PCText;
  public GameObject publishingRoot;
  public GameObject thanksRoot;

  void Start () {
    if (Application.platform == RuntimePlatform.WindowsPlayer) {
      GetComponent<UILabel>().text = PCText;
    } else {
      thanksRoot.transform.localPosition = new Vector3(0,thanksRoot.transform.localPosition.y,thanksRoot.transform.localPosition.z);
      NGUITools.SetActive(publishingRoot,false);
    }
  }
}
