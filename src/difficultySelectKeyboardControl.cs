/*
 * Keyboard and controller navigation over a row of horizontal buttons and a column of vertical
 * ones; the vertical entry at backIndex is a back button. OnKey messages move both indexes with
 * wrap-around, highlights go out as keyboardHighLight messages, and Return sends OnClick to
 * currentSelected. Update re-sends the highlights every frame.
 */
using UnityEngine;

public class difficultySelectKeyboardControl : MonoBehaviour {
  public static difficultySelectKeyboardControl instance;
  public GameObject[] verticalButtons;
  public GameObject[] horizontalButtons;
  public GameObject[] backDisable;
  public int startingHorizontal;
  public int backIndex;
  /// <summary>
  /// -1 means no selection. OnEnable sets the horizontal index, but the vertical one stays -1 until
  /// setVerticalButton is called.
  /// </summary>
  int currentHorizontal = -1;
  int currentVertical = -1;
  GameObject currentSelected;

  bool isOnBack {
    get {
      return (currentVertical == backIndex);
    }
  }

  void Awake () {
    instance = this;
  }

  /// <summary>
  /// Nothing is set up on touch-only mobile without a controller.
  /// </summary>
  void OnEnable () {
    if (!keyboardControlImprove.isMobile || keyboardControlImprove.isControllerConnected) {
      currentHorizontal = startingHorizontal;
      setSelectedHorizontal(horizontalButtons[currentHorizontal]);
      foreach (GameObject obj in backDisable) {
        obj.SetActive(true);
      }
      foreach (GameObject obj in horizontalButtons) {
        obj.SendMessage("OnHover", false);
      }
    }
  }

  /// <summary>
  /// Moves the vertical highlight to the matching button without sending OnKeyboardSelect,
  /// unhighlighting the previous entry first.
  /// </summary>
  public void setVerticalButton (GameObject button) {
    for (int i=0; i<verticalButtons.Length; i++) {
      if (verticalButtons[i] == button) {
        if (currentVertical >= 0) {
          setUnselectedVertical(verticalButtons[currentVertical]);
        }
        currentVertical = i;
        setSelectedVertical(verticalButtons[currentVertical],false);
      }
    }
    if (currentVertical == -1) {
      Debug.LogError("Button not in the vector");
    }
  }
  void setSelectedVertical (GameObject obj,bool sendKeyboardEvent = true) {
    if (obj.activeSelf) {
      obj.SendMessage("keyboardHighLight",true,SendMessageOptions.DontRequireReceiver);
      if (sendKeyboardEvent) {
        obj.SendMessage("OnKeyboardSelect",SendMessageOptions.DontRequireReceiver);
      }
    }
  }
  void setUnselectedVertical (GameObject obj) {
    if (obj.activeSelf) {
      obj.SendMessage("keyboardHighLight",false,SendMessageOptions.DontRequireReceiver);
    }
  }
  /// <summary>
  /// With setSelected false, only the highlight is re-sent and the Return target stays as it is,
  /// which Update relies on.
  /// </summary>
  void setSelectedHorizontal (GameObject obj,bool setSelected = true) {
    if (obj.activeSelf) {
      obj.SendMessage("keyboardHighLight",true,SendMessageOptions.DontRequireReceiver);
      if (setSelected) {
        currentSelected = obj;
      }
    }
  }
  void setUnselectedHorizontal (GameObject obj) {
    if (obj.activeSelf) {
      obj.SendMessage("keyboardHighLight",false,SendMessageOptions.DontRequireReceiver);
    }
  }

  void OnKey (KeyCode key) {
    switch (key) {
    case KeyCode.LeftArrow:
      moveHorizontalSelection(-1);
      break;
    case KeyCode.RightArrow:
      moveHorizontalSelection(1);
      break;
    case KeyCode.UpArrow:
      moveVerticalSelection(-1);
      break;
    case KeyCode.DownArrow:
      moveVerticalSelection(1);
      break;
    case KeyCode.Return:
      Debug.Log(currentSelected);
      // The target is the highlighted horizontal button, or the back button while the selection is
      // on backIndex.
      currentSelected.SendMessage("OnClick");
      break;
    }
  }

  void moveVerticalSelection (int direction) {
    // Leaving the back entry re-shows the backDisable objects and hands the Return target back to
    // the horizontal button. Arriving there hides them and clears the horizontal highlight.
    if (currentVertical == backIndex) {
      foreach (GameObject obj in backDisable) {
        obj.SetActive(true);
      }
      currentSelected = horizontalButtons[currentHorizontal];
    }
    setUnselectedVertical(verticalButtons[currentVertical]);
    // With 3 vertical buttons, moving up from 0 gives (0-1+3)%3 = 2.
    currentVertical = (currentVertical + direction + verticalButtons.Length) % verticalButtons.Length;
    setSelectedVertical(verticalButtons[currentVertical]);
    if (currentVertical == backIndex) {
      foreach (GameObject obj in backDisable) {
        obj.SetActive(false);
      }
      currentSelected = verticalButtons[backIndex];
      setUnselectedHorizontal(horizontalButtons[currentHorizontal]);
    }
  }
  void moveHorizontalSelection (int direction) {
    // Horizontal moves are ignored while the back entry is selected.
    if (currentVertical != backIndex) {
      setUnselectedHorizontal(horizontalButtons[currentHorizontal]);
      currentHorizontal = (currentHorizontal + direction + horizontalButtons.Length) % horizontalButtons.Length;
      setSelectedHorizontal(horizontalButtons[currentHorizontal]);
    }
  }
  
  void Update () {
    if (!keyboardControlImprove.isMobile || keyboardControlImprove.isControllerConnected) {
      if (currentVertical >= 0) {
        setSelectedVertical(verticalButtons[currentVertical],false);
      }
      // Skipping this on the back entry keeps the horizontal highlight cleared.
      if (currentHorizontal >= 0 && !isOnBack) {
        setSelectedHorizontal(horizontalButtons[currentHorizontal],false);
      }
    }
	}
}
