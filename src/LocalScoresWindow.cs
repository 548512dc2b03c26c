/*
 * Shows the daily, weekly and all-time high scores for the current theme and difficulty each time
 * the window is enabled. It reads the scores from levelsDataManager and the new-record flags from
 * CrossLevelVariables. It hides the three "new" badges, then starts a blink coroutine for each one
 * whose score is positive and whose flag is set. It clears all three flags afterwards, so a badge
 * blinks only on the first showing after a record.
 */
using UnityEngine;
using System.Collections;

public class LocalScoresWindow : MonoBehaviour {
	
	public UILabel dailyScore;
    public UILabel weeklyScore;
    public UILabel allTimeScore;
	
	public UISprite newDailySprite;
    public UISprite newWeeklySprite;
    public UISprite newAllTimeSprite;
    
    private int daily;
    private int weekly;
    private int alltime;
    
    void OnEnable()
    {
        //get local scores
        if(levelsDataManager.instance != null)
        {
            daily = levelsDataManager.instance.getScore(CrossLevelVariables.instance.theme, CrossLevelVariables.instance.difficulty, levelsDataManager.highScoreType.daily);
            weekly = levelsDataManager.instance.getScore(CrossLevelVariables.instance.theme, CrossLevelVariables.instance.difficulty, levelsDataManager.highScoreType.weekly);
            alltime = levelsDataManager.instance.getScore(CrossLevelVariables.instance.theme, CrossLevelVariables.instance.difficulty, levelsDataManager.highScoreType.allTime);
            
            dailyScore.text = daily.ToString();            
            weeklyScore.text = weekly.ToString();
            allTimeScore.text = alltime.ToString();
        } else {
            dailyScore.text = "-";            
            weeklyScore.text = "-";
            allTimeScore.text = "-";
        }
        
        //hide new highscore sprites
        newDailySprite.alpha = 0;
        newWeeklySprite.alpha = 0;
        newAllTimeSprite.alpha = 0;
        
        //check against new highscore variables
        if(daily > 0 && CrossLevelVariables.instance.newDailyHighScore)
        {
            StartCoroutine(FadeInSprite(newDailySprite));
        }
        if(weekly > 0 && CrossLevelVariables.instance.newWeeklyHighScore)
        {
            StartCoroutine(FadeInSprite(newWeeklySprite));
        }
        if(alltime > 0 && CrossLevelVariables.instance.newAllTimeHighScore)
        {
            StartCoroutine(FadeInSprite(newAllTimeSprite));
        }
        
        //reset variables
        CrossLevelVariables.instance.newDailyHighScore = false;
        CrossLevelVariables.instance.newWeeklyHighScore = false;
        CrossLevelVariables.instance.newAllTimeHighScore = false;
    }
    
    /// <summary>
    /// After a 0.5 s wait, alpha ramps up, down and up again in 0.05 steps, so each ramp takes 20
    /// steps of at least 0.016 s. That reads as a blink that ends fully visible.
    /// </summary>
    IEnumerator FadeInSprite(UISprite sprite)
    {
        sprite.alpha = 0;
        
        //delay before fading in
        yield return new WaitForSeconds(0.5f);
        
        //fade in
        while(sprite.alpha < 1)
        {
            sprite.alpha = Mathf.Min(sprite.alpha + 0.05f, 1);
            yield return new WaitForSeconds(0.016f);
        }
        
        //fade out
        while(sprite.alpha > 0)
        {
            sprite.alpha = Mathf.Max(sprite.alpha - 0.05f, 0);
            yield return new WaitForSeconds(0.016f);
        }
        
        //fade in again
        while(sprite.alpha < 1)
        {
            sprite.alpha = Mathf.Min(sprite.alpha + 0.05f, 1);
            yield return new WaitForSeconds(0.016f);
        }
    }
}
