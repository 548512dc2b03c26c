using UnityEngine;

/// <summary>
/// The host's options (from the command line, or set by a test).
/// </summary>
public class HostOptions {
	public RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
	public bool steam = true;
	// Persistent data path (PlayerPrefs, save data, cloud files).
	public string dataDir = "data";
	// Difficulty and story level a run scene starts with, when it is the first scene.
	public string difficulty;
	public int level = -1;
	// The build's special type (a CrossLevelVariables.specialBuildType name), as its settings would set it.
	public string build;
	// Theme of the first scene when it is a run scene (taken from the scene name).
	public string theme;
}
