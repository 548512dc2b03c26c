/*
 * Level select button. Refresh reads the level's data for the current theme and difficulty, then
 * enables or locks the button, shows or hides the padlock and sets the star row. startLevel
 * records the level number and difficulty, then loads the level through the loading screen.
 */
using UnityEngine;

/// <summary>
/// Script for level select buttons.
/// </summary>
public class levelSelectButton : MonoBehaviour {
  public UISprite[] stars;
  public string normalSprite = "star";
  public string platinumSprite = "platinumStarSmall";
  public int levelNumber;
  int i;
  public Color emptyStarColor;
  public Color fullStarColor;
  public Color platinumStarColor;
  Color myColor;

  // variables for unlock logic
  private levelData lD;
  private UIButton myButton;
  private UISprite mySprite;
  
  public GameObject padlock;

  void Awake () {
    myButton = GetComponent<UIButton>();
    mySprite = GetComponent<UISprite>();
    // The starting colour is kept so Refresh can restore it after a locked state tinted the sprite
    // with the disabled colour.
    myColor = mySprite.color;
  }

  public void Refresh() {
    lD = levelsDataManager.instance.GetLevel(CrossLevelVariables.instance.theme,
                                              CrossLevelVariables.instance.difficulty,
                                              levelNumber);
    // Without a UIButton nothing is updated, not even the padlock or the stars.
    if (myButton != null) {
      myButton.isEnabled = lD.unlocked;
      myButton.UpdateColor(myButton.isEnabled,false);
      if (!myButton.isEnabled) {
        mySprite.color = myButton.disabledColor;
        padlock.SetActive(true);
        setStars(0);
      } else {
        mySprite.color = myColor;
        padlock.SetActive(false);
        setStars(lD.stars);
      }
    }
      
  }

  void setStars (int earnedStars) {
    for (i=0; i<stars.Length; i++) {
      // Stars beyond earnedStars are empty; if earnedStars is more than the star count, all stars
      // become platinum.
      if (i >= earnedStars) {
        stars[i].spriteName = normalSprite;
        stars[i].color = emptyStarColor;
      } else if (earnedStars > stars.Length) {
        stars[i].spriteName = platinumSprite;
        stars[i].color = platinumStarColor;
      }else {
        stars[i].spriteName = normalSprite;
        stars[i].color = fullStarColor;
      }
    }
  }

  public void startLevel () {
    CrossLevelVariables.instance.storyLevelNumber = levelNumber;
    // The difficulty is stored as its integer under "lastDifficulty" before the level string is
    // built and loaded.
    PlayerPrefs.SetInt("lastDifficulty",(int)CrossLevelVariables.instance.difficulty);
    loadingScreen.instance.loadLevel(CrossLevelVariables.instance.getLevelString(),true,true);
  }
}
