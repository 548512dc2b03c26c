using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// This script is for organizing the tabs on the main menu
/// </summary>

[AddComponentMenu("Avoid/Menu/Tab Manager")]
public class TabManager : MonoBehaviour {
  //Put all of the main menu tabs here through the inspector
  public static TabManager instance;
  public TabData[] menuTabs;
  bool coroutineRunning;
  public backgroundCameraTweenManager backgroundCamera;

  private int currentTab = -1;

  /// <summary>
  /// Reads and writes the shared menuEntryPage, so another scene can choose the tab the menu opens
  /// on.
  /// </summary>
  private int startingTab {
    get {
      return (int)CrossLevelVariables.instance.menuEntryPage;
    }
    set {
      CrossLevelVariables.instance.menuEntryPage = (menuPages)value;
    }
  }

  /// <summary>
  /// The order matters: the values are used as indexes into menuTabs.
  /// </summary>
  public enum menuPages {
    main,
    themeSelect,
    endless,
    levels,
    options,
    credits,
    info
  }

  void Awake() {
    instance = this;
    currentTab = -1;
    coroutineRunning = false;
    Screen.showCursor = true;
  }

  void Start () {
    foreach (TabData tab in menuTabs) {
      tab.reset();
    }
    SwitchTab(startingTab);
    // Resetting to main means a later load of the menu opens on main unless the entry page is set
    // again.
    startingTab = (int)menuPages.main;
  }

	/// <summary>
  /// Causes the new tab to appear and the old to disappear.
  /// </summary>
  /// <param name="nextTab">The index of the new tab</param>
  public void SwitchTab (int nextTab) {
    // Requests that arrive while a switch is in progress are dropped, not queued.
    if (!coroutineRunning) {
      if (currentTab >= 0) {
        menuTabs[currentTab].toggle();
        backgroundCamera.move(menuTabs[nextTab].cameraPosition, menuTabs[nextTab].cameraRotation);
        // Settings are written to disk when the options tab is left.
        if (currentTab == (int)menuPages.options) {
          PlayerPrefs.Save();
        }
        StartCoroutine(waitAndToggle(nextTab));
      } else {
        // First call only: there is no old tab to wait for, so the new tab is shown at once.
        currentTab  = nextTab;
        NGUITools.SetActive(menuTabs[currentTab].gameObject, true);
        menuTabs[currentTab].toggle();
        backgroundCamera.move(menuTabs[currentTab].cameraPosition, menuTabs[currentTab].cameraRotation);
      }
    }
  }

  IEnumerator waitAndToggle (int tabToToggle) {
    StopCoroutine("waitForPosition");
    coroutineRunning = true;
    // Waits until the closing tab's animation finishes before it is deactivated, checking every
    // 0.02 s.
    while(menuTabs[currentTab].isPlaying) {
      yield return new WaitForSeconds(0.02f);
    }
    NGUITools.SetActive(menuTabs[currentTab].gameObject, false);
    currentTab = tabToToggle;
    NGUITools.SetActive(menuTabs[currentTab].gameObject,true);
    menuTabs[currentTab].toggle();
    coroutineRunning = false;
  }
}
