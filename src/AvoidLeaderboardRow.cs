/*
 * Shows one leaderboard entry through separate name, score and rank labels. setColor tints all
 * three, plus the points label when one is assigned.
 */
using UnityEngine;

public class AvoidLeaderboardRow : MonoBehaviour
{
	public UILabel leaderboardNamesLabel;
	public UILabel leaderboardScoresLabel;
	public UILabel leaderboardScoresNumbers;
	public UILabel leaderboardScoresPoints;
	
	public void updateScore(int score)
	{
		leaderboardScoresLabel.text = score.ToString();
	}
	
	public void updateName(string name)
	{
		leaderboardNamesLabel.text = name;
	}
	
	public void updateNumber(int value)
	{
		leaderboardScoresNumbers.text = value.ToString();
	}
	
	public void setColor(Color c)
	{
		leaderboardNamesLabel.color = c;
		leaderboardScoresLabel.color = c;
		leaderboardScoresNumbers.color = c;

		if(leaderboardScoresPoints != null)
		{
			leaderboardScoresPoints.color = c;
		}
	}
}
