/*
 * Runs the ship customisation menu. Selecting a ship hides the previous one and shows the new one,
 * which is restored from the name saved under "lastShip" or else index 0. Every menu action is
 * passed to that ship's colour manager through the shared currentShip index. The chosen colour
 * slot is marked by making its button border opaque. Start runs again whenever the component is
 * re-enabled after its first run.
 */
using UnityEngine;

public class ShipsManager : MonoBehaviour {
  public static ShipsManager instance;
  public shipColorsManager[] ships;
  public int currentColor;
  int currentShip;
  public UISlider redSlider;
  public UISlider greenSlider;
  public UISlider blueSlider;
  public UIWidget[] colorButtons;
  public UIButton[] colorButtonsBorders;
  public UILabel shipNameLabel;
  public UIButton saveButton;

  Color tempCol;

  int i;
  string savedShipName;

  bool started = false;

  void Awake () {
    instance = this;
  }
	// Use this for initialization
	void Start () {
    // The ship showing now is hidden here, as currentShip changes before selectShip runs.
    ships[currentShip].gameObject.SetActive(false);
    currentShip = 0;
    if (PlayerPrefs.HasKey("lastShip")) {
      savedShipName = PlayerPrefs.GetString("lastShip");
      // The loop does not stop at a match, so the last ship with the saved name wins; with no
      // match, index 0 stays.
      for (i=0; i<ships.Length; i++) {
        if (ships[i].shipName == savedShipName) {
          currentShip = i;
        }
      }
    }
    selectShip(currentShip);
    setCurrentColor(0);
    started = true;
	}

  void OnEnable () {
    if (started) {
      Start();
    }
  }

  public void setCurrentColor (int colorNumber) {
    // Only indexes 0 to 4 are accepted, and the old border is cleared before the new one is shown.
    // Any other index is only logged.
    if (colorNumber < 5 && colorNumber >=0) {
      tempCol = colorButtonsBorders[currentColor].trueColor;
      tempCol.a = 0.0f;
      colorButtonsBorders[currentColor].trueColor = tempCol;
      colorButtonsBorders[currentColor].UpdateColor(true, false);
      currentColor = colorNumber;
      tempCol = colorButtonsBorders[currentColor].trueColor;
      tempCol.a = 1.0f;
      colorButtonsBorders[currentColor].trueColor = tempCol;
      colorButtonsBorders[currentColor].UpdateColor(true, false);

      setSliderValues();
    } else {
      Debug.LogError("Invalid color index");
    }
  }

  public void setSliderValues () {
    if (ships[currentShip].gameObject.activeSelf) {
      ships[currentShip].setSliderValues();
    }
  }

  void selectShip (int shipIndex) {
    ships[currentShip].gameObject.SetActive(false);
    currentShip = shipIndex;
    ships[currentShip].gameObject.SetActive(true);
    ships[currentShip].setupValues();
  }

  public void nextShip() {
    selectShip((currentShip+1) % ships.Length);
  }

  public void prevShip() {
    // Adding ships.Length keeps the index non-negative: from 0 with 4 ships, (0-1+4)%4 = 3, the
    // last ship.
    selectShip((currentShip - 1 + ships.Length) % ships.Length);
  }

  public void reset () {
    ships[currentShip].reset();
  }

  public void save () {
    ships[currentShip].saveToUserPrefs();
  }

  public void setValuesFromSliders() {
    // Like setSliderValues, this does nothing while the current ship is hidden.
    if (ships[currentShip].gameObject.activeSelf) {
      ships[currentShip].setValuesFromSliders();
    }
  }

  public void resetLoadedColors () {
    ships[currentShip].resetLoadedColors();
  }
}
