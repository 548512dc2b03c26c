/*
 * Tracks the score, multiplier, high score and remaining ships, and shows them in labels and
 * sprites. Update adds points for each new row the player reaches while scoring runs. Rows passed
 * to increaseMultiplier are stored and applied when that row is scored. stopScoring saves scores
 * in endless mode. Which hi-score flags it raises depends on which stored score is beaten, and it
 * may post to an external service or Steam.
 */
using UnityEngine;
using System.Collections;

public class UpdateScore : MonoBehaviour
{
	public static UpdateScore TheInstance;

	public UILabel highScoreText;
	public UILabel currentScoreText;
	public UISprite multiplierSprite;
	public Material multiplierMaterial;
	public Texture[] multiplierTextures;

	private bool _running;

	public int maxMultiplier = 5;
	public int baseScore = 10;
	public GameObject endlessUIGroup;
	public GameObject storyUIGroup;

	private float deathPenality = 0.05f;
	public int numOfShips = 3;

	public UISprite[] shipIcons;
	private int _ships;
	
	void Awake() {
		TheInstance = this;
		currentScore = 0;
	}
	
	void Start() {	
		_running = false;
		// Only the group for the current mode is shown.
		endlessUIGroup.SetActive(CrossLevelVariables.instance.mode == CrossLevelVariables.gameMode.endless);
		storyUIGroup.SetActive(CrossLevelVariables.instance.mode == CrossLevelVariables.gameMode.story);
		shipsLeft = numOfShips;
		// Endless mode keeps the score across a restart; other modes start from zero.
		if(CrossLevelVariables.instance.mode!=CrossLevelVariables.gameMode.endless){
			currentScore = 0;
		}
		if(resetHighScore){
			highScore = 0;
		}else{
			highScore = loadHighScore();
		}
		currentMultiplier = 1;
	}
	
	void Update() {
		if(_running) {
			row = MovePlayer.TheInstance.Row;
			// Every row since the last scored one earns points, so a skip of several rows in one
			// frame is still counted.
			iter=_lastScoredRow+1;
			while(iter <= row) {
				if(lastMultiplierRow >= 0 && lastMultiplierRow == iter) {
					currentMultiplier += 1;//it change the texture in the UI
				}
				// Example: baseScore 10, multiplier 3 and scoreMultiplier 1.5 add 45 per row, cast
				// to int.
				currentScore += (int) (baseScore*currentMultiplier*DifficultyManager.TheInstance.currentDifficultySettings.scoreMultiplier);
				iter+=1;
			}
			if(row > _lastScoredRow){
				_lastScoredRow=row;
			}
		}
	}
	
	public int shipsLeft {
		get { return _ships; }
		set { _ships = value; }
	}

	public void updateShipsDisplay(){
		if(_ships<numOfShips){
			// Example: with numOfShips 3 and shipsLeft 2, the icon at index 1 fades.
			StartCoroutine(fadeLife(shipIcons[_ships-1]));
		}
	}

	public void resetShipsDisplay(){
		StopAllCoroutines();
		foreach(UISprite ship in shipIcons){
			ship.alpha = 1;
		}
	}

	private IEnumerator fadeLife(UISprite sprite){
		// Each step of 0.05 every 0.016 seconds fades a full icon in about 20 steps.
		while(sprite.alpha>0){
			sprite.alpha-=0.05f;
			yield return new WaitForSeconds(0.016f);
		}
	}
		
	public int minTopScore {
		get; set;
	}
	
	public bool enterName {
		// Requires the score to reach the loaded table's minimum, no cheating, and not using
		// Steam.
		get { return minTopScore <= currentScore && NetworkScores.TheInstance.HiScoresLoaded && !MovePlayer.TheInstance.isCheating && !Steamworks.shouldUseSteam; }
	}
	
	public int currentMultiplier {
		get { return _multiplier; }
		private set {
			// The multiplier is clamped to 1..maxMultiplier; the sprite and texture change only
			// when the value changes.
			value = Mathf.Max(1, Mathf.Min (maxMultiplier, value));
			if(_multiplier!=value) {
				_multiplier=value;
				SetMultiplierTexture(value);
				if(multiplierSprite){
					if(_multiplier > 1) {
						multiplierSprite.enabled = true;
						multiplierSprite.spriteName = string.Format("X{0}sec", _multiplier);
					} else {
						multiplierSprite.enabled = false;
					}
				}
			}
		}
	}
	
	public void SetMultiplierTexture(int value){
		// Values of 5 or more keep the current texture.
		if(value<5){
			multiplierMaterial.SetTexture("_MainTex", multiplierTextures[value-1]);
		}
	}
	
	private int _multiplier;
	
	public int currentScore {
		get {
			// The score is stored with a check value: it is returned only if XOR with _scx equals
			// _sck, otherwise _scx is redrawn and 0 is returned.
			if((_currentScore ^ _scx) == _sck){
				return _currentScore;
			}
			_scx = Random.Range(0, int.MaxValue);
			return 0;
		}
		private set{
			_currentScore = value;
			_sck = value ^ _scx;
			currentScoreText.text = value.ToString();
			// Every score change also offers itself to highScore, which keeps only larger values.
			highScore = value;
		}
	}
	
	private int _currentScore;
	private int _sck = 0;
	private int _scx = int.MaxValue;
	
	public int highScore {
		get {
			return _highScore;
		}
		private set{
			if(value > _highScore) {
				_highScore = value;
				highScoreText.text = value.ToString();
			}
		}
	}
		
	private int _highScore;
	
	public bool resetHighScore;
	
	/// <summary>
	/// Returns 0 when no levelsDataManager exists.
	/// </summary>
	private int loadHighScore () {
		if(levelsDataManager.instance!=null){
			return levelsDataManager.instance.getScore(CrossLevelVariables.instance.theme, CrossLevelVariables.instance.difficulty, levelsDataManager.highScoreType.allTime);
		}
		return 0;
	}

	private void saveHighScore () {
		if(levelsDataManager.instance!=null){
			_newHiScore=false;
			// Checks all-time, weekly, then daily; only the first score beaten raises flags, and
			// an all-time win raises all three.
			if(currentScore > levelsDataManager.instance.getScore(CrossLevelVariables.instance.theme, CrossLevelVariables.instance.difficulty, levelsDataManager.highScoreType.allTime)){
				_newHiScore = true;
				showNewHiScorePopup(levelsDataManager.highScoreType.allTime, currentScore);
			}else if(currentScore > levelsDataManager.instance.getScore(CrossLevelVariables.instance.theme, CrossLevelVariables.instance.difficulty, levelsDataManager.highScoreType.weekly)){
				_newHiScore = true;
				showNewHiScorePopup(levelsDataManager.highScoreType.weekly, currentScore);
			}else if(currentScore > levelsDataManager.instance.getScore(CrossLevelVariables.instance.theme, CrossLevelVariables.instance.difficulty, levelsDataManager.highScoreType.daily)){
				_newHiScore = true;
				showNewHiScorePopup(levelsDataManager.highScoreType.daily, currentScore);
			}
			if(_newHiScore){
				levelsDataManager.instance.setScore(CrossLevelVariables.instance.theme, CrossLevelVariables.instance.difficulty, currentScore);
				levelsDataManager.instance.SaveToFile();
			}
			if(NetworkScores.TheInstance.useExternalService && ServicesManager.instance!=null && currentScore > 0){
				// The Steam branch posts the stored all-time score rather than currentScore.
				ServicesManager.instance.sendScore(currentScore, CrossLevelVariables.instance.theme, CrossLevelVariables.instance.difficulty, CrossLevelVariables.instance.mode);} else if(Steamworks.shouldUseSteam && currentScore > 0 && Steamworks.activeInstance!=null){
					Steamworks.activeInstance.postScore(levelsDataManager.instance.getScore(CrossLevelVariables.instance.theme, CrossLevelVariables.instance.difficulty, levelsDataManager.highScoreType.allTime), CrossLevelVariables.instance.theme, CrossLevelVariables.instance.difficulty, CrossLevelVariables.instance.mode);
			}
		}
	}

	private void showNewHiScorePopup(levelsDataManager.highScoreType type, int newHiScore){
		switch(type){
			case levelsDataManager.highScoreType.allTime:
				CrossLevelVariables.instance.newAllTimeHighScore = true;
				CrossLevelVariables.instance.newWeeklyHighScore = true;
				CrossLevelVariables.instance.newDailyHighScore = true;
				break;
			case levelsDataManager.highScoreType.weekly:
				CrossLevelVariables.instance.newWeeklyHighScore = true;
				CrossLevelVariables.instance.newDailyHighScore = true;
				break;

			case levelsDataManager.highScoreType.daily:
				CrossLevelVariables.instance.newDailyHighScore = true;
				break;
		}
		
	}
	
	public void startScoring(){
		currentMultiplier=1;
		lastMultiplierRow=-1;
		_running=true;
		// _scx is redrawn before the score is set, so the setter computes _sck from the new value
		// and the getter's check holds.
		_scx = Random.Range(0, int.MaxValue);
		currentScore=0;
		_lastScoredRow = 0;
	}
	
	public void stopScoring(){
		_running=false;
		if(CrossLevelVariables.instance.mode==CrossLevelVariables.gameMode.endless){
			saveHighScore(); //only score if the player is playing endless mode
		}
	}
	
	public void pauseScoring(){
		// Clearing the pending multiplier row keeps it from applying after resumeScoring.
		lastMultiplierRow = -1;
		_running=false;
	}
	
	public void resumeScoring(){
		_running = true;
	}

	public void applyDeathPenalty(int maxScore){
		// Example: maxScore 1000 removes 50 points, floored at 0.
		currentScore = Mathf.Max (0, currentScore - (int)(maxScore*deathPenality));
		resetMultiplier();
		shipsLeft -= 1;
		highScore = currentScore;
	}
	
	public void increaseMultiplier(int Row){
		lastMultiplierRow=Row;
	}
	
	public void decreaseMultiplier(int Row){
		currentMultiplier-=1;
	}
	
	public void resetMultiplier(){
		currentMultiplier=1;
	}
	
	public void quickRestart(){
		resetShipsDisplay();
		// Reruns Start, resetting ships, multiplier, running state and high score; score resets
		// unless in endless mode.
		Start();
	}
	
	private bool _newHiScore;
	private int _lastScoredRow;
	private int row;
	private int iter;
	private int lastMultiplierRow;
	
}
