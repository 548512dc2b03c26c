/*
 * Holds a theme's endless and story flags, enabled difficulties and name.
 */
using UnityEngine;

public class themeMenu : MonoBehaviour {

	public bool enableEndless;
	public bool enableStory;
	public bool[] enabledDifficulties;
	public string themeName="default";
	

}
