using UnityEngine;

/// <summary>
/// What a pattern char builds: one child of GenerateCubes per char.
/// </summary>
public class CubeDefinition : MonoBehaviour
{
	public string patternChar = "1";
	/// <summary>
	/// The char this tile becomes once a death ray has swept its column; empty keeps its own.
	/// </summary>
	public string destroyedPatternChar = "";

	public GameObject prefab;
	/// <summary>
	/// Mirrored patterns invert the tile's direction (inverted swaps which way counts as mirrored).
	/// </summary>
	public bool hasDirection;
	public bool inverted;
	/// <summary>
	/// Placed at track height at once instead of rising from below.
	/// </summary>
	public bool alreadyInPlace;
	/// <summary>
	/// A run of equal chars is one obstacle that gets its travel bounds from the row.
	/// </summary>
	public bool addBoundaries;
	public bool isPowerUp;
	public PowerUpTrigger.powerUpType powerUpType;

	public char getPatternChar()
	{
		return patternChar[0];
	}

	public char getDestroyedPatternChar()
	{
		return string.IsNullOrEmpty(destroyedPatternChar) ? getPatternChar() : destroyedPatternChar[0];
	}
}
