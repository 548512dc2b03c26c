/*
 * A click stores the level number and builds the name theme_mode, with "_boss" appended for boss
 * levels, for example "default_story_boss".
 */
using UnityEngine;

public class storyLevelSelectButton : MonoBehaviour {

	public bool isBoss;

	public int levelNumber;

	public UILabel buttonLabel;

	public int stars;

	private string levelName;

	void Start () {
	
	}
	
	void OnClick () {
		CrossLevelVariables.instance.storyLevelNumber = levelNumber;
		levelName = CrossLevelVariables.instance.theme + "_" + CrossLevelVariables.instance.mode.ToString ();
		if (isBoss){
			levelName += "_boss";
		}
	}
}
