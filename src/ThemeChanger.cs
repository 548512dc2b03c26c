/*
 * Writes the given theme name to the theme field of CrossLevelVariables.instance.
 */
using UnityEngine;

public class ThemeChanger : MonoBehaviour {
	
	public void setTheme( string name )
	{
		CrossLevelVariables.instance.theme = name;
	}
}
