/*
 * Switching the saved toggle also sets vSyncCount to 1 when on and 0 when off.
 */
using UnityEngine;

public class VSyncToggle : PlayerPrefsToggleLink {
  protected override void doStuff() {
    base.doStuff();
    QualitySettings.vSyncCount = (myToggle.value ? 1 : 0);
  }
}
