using UnityEngine;

/// <summary>
/// Holds the four DifficultySettings of the level scene and hands out the one of the chosen
/// difficulty.
/// </summary>
public class DifficultyManager : MonoBehaviour
{
	// The order matters: board names, saved "lastDifficulty" and "difficulty + 1" rely on it.
	public enum DifficultyLevel
	{
		easy,
		medium,
		hard,
		extreme,
	}

	public static DifficultyManager TheInstance;

	/// <summary>
	/// One entry per DifficultyLevel, in the enum's order.
	/// </summary>
	public DifficultySettings[] settings;

	/// <summary>
	/// Checkerboard flipping of tiles (FlipOnAxis) and deterministic pattern mirroring.
	/// </summary>
	public bool flipOddTiles;
	public bool canInvertPatterns = true;

	void Awake()
	{
		TheInstance = this;
	}

	public DifficultyLevel currentDifficulty
	{
		get { return CrossLevelVariables.instance.difficulty; }
	}

	public DifficultySettings currentDifficultySettings
	{
		get { return settings[(int)currentDifficulty]; }
	}
}
