/*
 * Drives a leaderboard panel built from a fixed set of row objects. Awake registers the panel with
 * the active Steamworks instance, whose calls move it between loading, error, hidden and
 * row-filling states. Every entry point except showRow first hides all rows and clears the id map.
 * currentIndexes remembers which row each player id occupies, so updateName can later rewrite a
 * name already shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class AvoidLeaderboard : MonoBehaviour
{
	public AvoidLeaderboardRow[] leaderboardRows;
	public GameObject loadingLabel;
	public GameObject errorLabel;
	
	public Color defaultColor = new Color(0.651f, 0.9922f, 0.0078f);
	public Color highlightColor = new Color(1f, 1f, 1f);
	
	private void Awake()
	{
		currentIndexes = new Dictionary<ulong, int>();
		
		if(Steamworks.activeInstance != null)
		{
			Steamworks.activeInstance.setGUILeaderboard(this);
		}
	}
	
	private Dictionary<ulong, int> currentIndexes;
	
	private void Start()
	{
	}
	
	public void showNetworkError()
	{
		NGUITools.SetActive(loadingLabel, false);
		NGUITools.SetActive(errorLabel, true);
		resetScoreValues();
	}
	
	public void showLoadingScores()
	{
		NGUITools.SetActive(loadingLabel, true);
		NGUITools.SetActive(errorLabel, false);
		resetScoreValues();
	}
	
	public void HideAll()
	{
		NGUITools.SetActive(loadingLabel, false);
		NGUITools.SetActive(errorLabel, false);
		resetScoreValues();
	}
	
	public void showRow(int index, string name, ulong id, int score, int rank, bool highlighted)
	{
		NGUITools.SetActive(loadingLabel, false);
		NGUITools.SetActive(errorLabel, false);
		
		// A repeated id is moved to its newest row; the older row keeps its text.
		if(currentIndexes.ContainsKey(id))
		{
			currentIndexes[id] = index;
		}
		else
		{
			currentIndexes.Add(id, index);
		}
		
		setRowValues(index, name, score, rank, highlighted);
	}
	
	public void beginShowingRows()
	{
		NGUITools.SetActive(loadingLabel, false);
		NGUITools.SetActive(errorLabel, false);
		resetScoreValues();
	}
	
	// temporary function
	public void showRows(int rows, string[] names, int[] scores, int highlightedRow)
	{
		beginShowingRows();
		
		for(int i = 0; i < rows; ++ i)
		{
			// Every row passes id 0, so afterwards currentIndexes holds only 0, mapped to the last
			// index. Ranks are 1-based, so row 0 shows rank 1.
			showRow(i, names[i], 0, scores[i], i + 1, highlightedRow == i);
		}
	}
	
	private void setRowValues(int index, string name, int score, int rank, bool highlighted)
	{
		// Indexes past the row objects are dropped. With 10 rows, index 10 shows nothing but is
		// still recorded in currentIndexes.
		if(leaderboardRows.Length > index)
		{
			NGUITools.SetActive(leaderboardRows[index].gameObject, true);
			
			leaderboardRows[index].updateName(name);
			leaderboardRows[index].updateScore(score);
			leaderboardRows[index].updateNumber(rank);
			leaderboardRows[index].setColor(highlighted ? highlightColor : defaultColor);
		}
	}
	
	private int _iter;
	private void resetScoreValues()
	{
		if(currentIndexes != null)
		{
			currentIndexes.Clear();
		}
		
		for(_iter = 0; _iter < leaderboardRows.Length; ++ _iter)
		{
			NGUITools.SetActive(leaderboardRows[_iter].gameObject, false);
		}
	}
	
	public void updateName(string name, ulong id)
	{
		// Unknown ids, and ids mapped beyond the row objects, are ignored.
		if(currentIndexes.ContainsKey(id) && leaderboardRows.Length > currentIndexes[id])
		{
			leaderboardRows[currentIndexes[id]].updateName(name);
		}
	}
}
