using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Everything a run takes from its difficulty: speeds, score factor, the pattern and story-level
/// files (text, one track row a line, first line first), songs and the looks.
/// </summary>
public class DifficultySettings : MonoBehaviour
{
	public float startSpeed = 8;
	public float speedIncrement = 1;
	public float scoreMultiplier = 1;
	public int scoreMultiplierDist = 40;
	public int powerUpDist = 30;
	public int rowWidth = 9;

	/// <summary>
	/// Endless patterns, picked at random.
	/// </summary>
	public TextAsset[] patterns;
	/// <summary>
	/// Story levels, in level order.
	/// </summary>
	public TextAsset[] storyLevels;

	/// <summary>
	/// Pattern chars of the power-up tiles a 'J' may become; a char given twice is twice as likely.
	/// </summary>
	public string bonusCodes = "";

	public AudioClip introSong;
	public AudioClip[] songs;
	public float[] songEntryPoints;
	private int _nextSong;

	public Texture2D cylinderTexture;
	public Material[] cylinderMaterials;
	public Color toroideColor = Color.white;
	public Material[] groundMaterials;
	public string[] groundDecorationPattern;
	public Mesh[] staticObstacleMeshes;
	public Material[] staticObstacleMaterials;
	public Material[] staticObstacleDisintegrateMaterials;

	public Material[] musicMaterials;
	public Material[] musicMaterials2;
	public float musicMinimum;
	public float musicMultiplier = 1;
	public float musicMinimum2;
	public float musicMultiplier2 = 1;

	public string[] getRandomPattern(out string name)
	{
		TextAsset pattern = patterns[Random.Range(0, patterns.Length)];
		name = pattern.name;
		return readRows(pattern);
	}

	public string[] getStoryLevel(int level, out string name)
	{
		TextAsset story = storyLevels[level];
		name = story.name;
		return readRows(story);
	}

	public bool isLastLevel(int level)
	{
		return level >= storyLevels.Length - 1;
	}

	/// <summary>
	/// Rows of the file without blank lines.
	/// </summary>
	private string[] readRows(TextAsset asset)
	{
		List<string> rows = new List<string>();
		foreach (string line in asset.text.Split('\n'))
		{
			string row = line.Trim();
			if (row.Length > 0)
			{
				rows.Add(row);
			}
		}
		return rows.ToArray();
	}

	/// <summary>
	/// Score of a run over emptyRows lead-in rows and the pattern that takes every multiplier tile
	/// ('7'), scored as UpdateScore does: from row 1 (the start row is not scored) up to the finish,
	/// each row gives base x multiplier x this difficulty's factor, and a row with a multiplier
	/// raises the multiplier (up to its cap) from that row on.
	/// </summary>
	public int getMaxScore(string[] pattern, int emptyRows)
	{
		int baseScore = UpdateScore.TheInstance.baseScore;
		int maxMultiplier = UpdateScore.TheInstance.maxMultiplier;
		int multiplier = 1;
		int score = 0;

		for (int row = 1; row < emptyRows + pattern.Length; row++)
		{
			if (row >= emptyRows && pattern[row - emptyRows].IndexOf('7') >= 0)
			{
				multiplier = Mathf.Min(maxMultiplier, multiplier + 1);
			}
			score += (int)(baseScore * multiplier * scoreMultiplier);
		}
		return score;
	}

	public char getRandomBonusCode()
	{
		return bonusCodes[Random.Range(0, bonusCodes.Length)];
	}

	/// <summary>
	/// The songs in turn, starting again after the last one.
	/// </summary>
	public AudioClip getSong()
	{
		if (songs.Length == 0)
		{
			return null;
		}
		AudioClip song = songs[_nextSong];
		_nextSong = (_nextSong + 1) % songs.Length;
		return song;
	}

	public Mesh getRandomStaticObstacleMesh()
	{
		return staticObstacleMeshes[Random.Range(0, staticObstacleMeshes.Length)];
	}

	public Material getRandomStaticObstacleMaterial(out int index)
	{
		index = Random.Range(0, staticObstacleMaterials.Length);
		return staticObstacleMaterials[index];
	}
}
