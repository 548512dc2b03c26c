/*
 * Builds the floor one row at a time from text patterns, where each character selects a
 * CubeDefinition found among this object's children. Start loads the first pattern (a fixed story
 * level or a random pattern), builds row 0, then starts TheUpdate. Every 0.05 seconds, TheUpdate
 * generates each row up to this object's current z. Characters are adjusted for power-ups,
 * multipliers, checkpoints and death rays before pooled objects are placed and configured.
 * quickRestart clears everything and runs Start again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GenerateCubes : MonoBehaviour
{	
	/// <summary>
	/// Set in Awake; the last instance to wake is the one other scripts reach.
	/// </summary>
	public static GenerateCubes TheInstance;
	
	/// <summary>
	/// Next row TheUpdate will generate.
	/// </summary>
	private int previousRow;
	public int rowsAhead = 20;
	public int emptyRowsAtStart = 10;
	/// <summary>
	/// Rows generated by TheUpdate; row 0 from Start is not counted. noObstacles depends on this
	/// count.
	/// </summary>
	public int totRows;
	
	private AnimateFillHoles _fillHolesScript;
	public bool generateCheckpoints = true;
	
	public DeathRayNotification[] deathRayNotifications;
	public Material deathRayNotifMaterial;
	
	private string _currentPatternName = string.Empty;
	private Vector3 _startPosition;
	
	public int currentLevelMaxScore {get;set;}
	
	#region story level data
	/// <summary>
	/// Current pattern rows, index of the next row to use, and whether columns are read mirrored.
	/// </summary>
	private string[] _pattern;
	private int _patternRowIndex;
	private bool _patternReversed;
	#endregion
	
	#region member references
	public GameObject groundParent;
	/// <summary>
	/// Row thresholds for special tiles in story mode. A power-up or multiplier before its
	/// threshold becomes '1', and each one kept pushes its threshold one distance further.
	/// </summary>
	private int _multiplierAt;
	private int _powerUpAt;
	private int _multiplierIncrease;
	private int _powerUpIncrease;
	/// <summary>
	/// In demo mode, rows after this one are void and set endOfDemo.
	/// </summary>
	private int _demoRows = 300;
	
	public GameObject smallCheckpointPrefab;
	public GameObject finishLinePrefab;
	#endregion
	
	#region cube definitions
	/// <summary>
	/// Nine characters, the default RowWidth. '1' is the tile special characters fall back to, and
	/// '0' is what addBoundaries treats as open space.
	/// </summary>
	private string _emptyLine = "111111111";
	private string _voidLine = "000000000";
	private Dictionary<char, CubeDefinition> _cubeDefs;
	#endregion
	
	#region precalculations
	private Transform groundParentTransform;
	#endregion
	
	/// <summary>
	/// Reused for every placement rather than allocated per object.
	/// </summary>
	private Vector3 tmpVector = new Vector3(0, 0, 0);
	
	private bool _cubesAlreadyInPlace = false;
	/// <summary>
	/// Set once the story finish line is placed. After that, rows stay empty and no more speed
	/// checkpoints appear.
	/// </summary>
	private bool _endReached = false;
	
	#region death ray
	/// <summary>
	/// Death ray state, one slot per column. An entry is active while a notification is pending.
	/// </summary>
	private bool[] _deathRayActive = new bool[9] {false,false,false,false,false,false,false,false,false };
	/// <summary>
	/// Reach is the last row a ray destroys. It takes effect only when adjustForRespawn copies the
	/// next reach in. -1 affects nothing.
	/// </summary>
	private int[] _deathRayReach = new int[9] { -1,-1,-1,-1,-1,-1,-1,-1,-1 };
	private int[] _deathRayNextReach = new int[9] { -1,-1,-1,-1,-1,-1,-1,-1,-1 };
	#endregion
	
	#region level of difficulties and patterns history
	/// <summary>
	/// Record of one placed pattern: its name, whether it was mirrored, its first row and its row
	/// count.
	/// </summary>
	public class PatternInfos
	{
		public PatternInfos(string name, bool inverted, int startRow, int length)
		{
			Name = name;
			Inverted = inverted;
			StartRow = startRow;
			Length = length;
		}
		
		public string Name { get; private set; }
		public bool Inverted { get; private set; }
		public int StartRow { get; private set; }
		public int Length { get; private set; }
		/// <summary>
		/// The row after the pattern's last, where the next pattern starts.
		/// </summary>
		public int EndRow { get { return StartRow + Length; } }
	}
	
	private DifficultySettings _currentDiff;
	private List<PatternInfos> _generatedPatterns;
	#endregion
	
	/// <summary>
	/// With emptyRowsAtStart 10, row 0 from Start and rows 1 to 10 from TheUpdate get the empty
	/// line, because totRows is counted only after each row is built.
	/// </summary>
	public bool noObstacles
	{
		get
		{
			return MovePlayer.TheInstance.noObstaclesMode || totRows < emptyRowsAtStart;
		}
	}
	
	public bool endOfDemo {get; set;}
	
	/// <summary>
	/// The start position is kept so quickRestart can move the generator back.
	/// </summary>
	private void Awake()
	{
		TheInstance = this;
		_fillHolesScript = gameObject.GetComponent<AnimateFillHoles>();
		_startPosition = gameObject.transform.localPosition;
	}
	
	// Use this for initialization
	private void Start()
	{
		// Also re-run by quickRestart, so every piece of per-run state is reset here.
		endOfDemo = false;
		
		_cubesAlreadyInPlace = false;
		_endReached = false;
		
		_generatedPatterns = new List<PatternInfos>();
		
		loadCubeDefinitions();
		
		groundParentTransform = groundParent.transform;
		
		// Row 0 is built below, so the loop in TheUpdate starts at row 1.
		previousRow = 1;
		totRows = 0;
		
		_multiplierAt = _multiplierIncrease = DifficultyManager.TheInstance.currentDifficultySettings.scoreMultiplierDist;
		_powerUpAt = _powerUpIncrease = DifficultyManager.TheInstance.currentDifficultySettings.powerUpDist;
		
		if(CrossLevelVariables.instance.mode == CrossLevelVariables.gameMode.story)
		{
			loadLevel(CrossLevelVariables.instance.storyLevelNumber);
		}
		else
		{
			loadNextPattern(0);
		}
		
		// Row 0 is built immediately, before the first TheUpdate pass.
		generateRow(0);
		
		if(CrossLevelVariables.instance.mode == CrossLevelVariables.gameMode.story)
		{
			// Story mode turns off speed checkpoints only after row 0; the checkpoint check skips
			// row 0 anyway.
			generateCheckpoints = false;
		}
		
		StartCoroutine(TheUpdate());
	}
	
	/**	Loads in a variable the CubeDefinition prefabs contained as children.
	 */ 
	private void loadCubeDefinitions()
	{
		_cubeDefs = new Dictionary<char, CubeDefinition>();
		CubeDefinition[] cubeDefsList = gameObject.GetComponentsInChildren<CubeDefinition>();
		foreach (CubeDefinition cube in cubeDefsList)
		{
			// Dictionary.Add throws if two definitions share a pattern character.
			_cubeDefs.Add(cube.getPatternChar(), cube);
		}
	}
	
	private IEnumerator TheUpdate()
	{
		while(true)
		{
			// CurrentRow truncates z. With previousRow 1 and z 5.7, rows 1 to 4 are built and
			// previousRow becomes 5.
			for(int i = previousRow; i < CurrentRow; i ++)
			{
				generateRow(i);
				totRows ++;
			}
			
			previousRow = CurrentRow;
			
			yield return new WaitForSeconds(0.05f);
		}
	}
	
	public int CurrentRow
	{
		get 
		{
			return (int)gameObject.transform.localPosition.z;
		}
	}
	
	private int RowWidth
	{
		get
		{
			if(DifficultyManager.TheInstance != null)
			{
				return DifficultyManager.TheInstance.currentDifficultySettings.rowWidth;
			}
			
			// Width used when no difficulty manager exists.
			return 9;
		}	
	}
	
	// actions are defined in this method for infinite row generation
	
	private void loadNextPattern(int startRow)
	{
		_currentDiff = DifficultyManager.TheInstance.currentDifficultySettings;
		
		_pattern = _currentDiff.getRandomPattern(out _currentPatternName);
		
		// With flipOddTiles, patterns starting on odd rows are mirrored. Otherwise each pattern
		// has an even chance. Both need canInvertPatterns.
		if(DifficultyManager.TheInstance.flipOddTiles)
		{
			_patternReversed = (DifficultyManager.TheInstance.canInvertPatterns && startRow % 2 == 1);
		}
		else
		{
			_patternReversed = (DifficultyManager.TheInstance.canInvertPatterns && UnityEngine.Random.Range(0, 2) == 0);
		}
		
		_patternRowIndex = 0;
	}
	
	private void loadLevel(int level)
	{
		_currentDiff = DifficultyManager.TheInstance.currentDifficultySettings;
		
		_pattern = _currentDiff.getStoryLevel(level, out _currentPatternName);
		// The level's maximum score is computed from the pattern and the empty start rows.
		currentLevelMaxScore = _currentDiff.getMaxScore(_pattern, emptyRowsAtStart);
		
		_patternReversed = false;
		
		_patternRowIndex = 0;
	}
	
	private string getNextObstaclesRow(int rowToGenerate)
	{
		// if it's demo and it's over, escape immediately
		if(CrossLevelVariables.instance.demoMode && rowToGenerate > _demoRows)
		{
			// The demo check comes before noObstacles, so demo mode ends even during empty rows.
			endOfDemo = true;
			return _voidLine;
		}
		
		// no obstacles mode
		if(noObstacles)
		{
			// Empty rows do not advance the pattern, so the pattern begins right after the empty
			// stretch.
			return _emptyLine;
		}
		
		// if pattern complete, load next
		if(_patternRowIndex >= _pattern.Length)
		{
			// Story mode places the finish line once, on the first row past the level, then
			// returns empty rows forever. Other modes chain a new random pattern starting at this
			// row.
			if(CrossLevelVariables.instance.mode == CrossLevelVariables.gameMode.story)
			{
				if(!_endReached)
				{
					GenerateCheckpoint(rowToGenerate, finishLinePrefab, true);
					_endReached = true;
				}
				
				return _emptyLine;
			}
			else
			{
				loadNextPattern(rowToGenerate);
			}
		}
		
		string nextRow = _pattern[_patternRowIndex];
		
		if(_patternRowIndex == 0)
		{
			// Logging on each pattern's first row keeps the history in ascending row order.
			addPatternInfos(rowToGenerate);
		}
			
		_patternRowIndex ++;
		
		return nextRow;
	}
	
	private void addPatternInfos(int rowToGenerate)
	{
		_generatedPatterns.Add(new PatternInfos(_currentPatternName, _patternReversed, rowToGenerate, _pattern.Length));
	}
	
	public PatternInfos getPatterInfosAtRow(int row)
	{
		// With patterns covering rows 10–29 and 30–49: row 35 returns the second pattern, and row
		// 5 returns null because the first pattern starts after it.
		foreach(PatternInfos tmp in _generatedPatterns)
		{
			// Assumes entries are in ascending row order; stops at the first pattern ending after
			// the row.
			if(tmp.EndRow > row)
			{
				if(tmp.StartRow <= row)
				{
					return tmp;
				}
				else
				{
					return null;	// not the right row
				}
			}
		}
		
		return null;	// not found
	}
	
	public void generateRow(int row)
	{
		string obRow = getNextObstaclesRow(row);
		
		for(int i = 0; i < RowWidth; ++ i)
		{
			// Centers columns: with width 9, x runs from -4 to 4.
			int x = i - RowWidth / 2;
			
			// When mirrored, screen column 0 reads the last character of the string.
			char currChar = obRow[_patternReversed ? (RowWidth-i-1) : i];
			
			#region adjust special tiles if no special mode active
			// In story mode, a power-up before _powerUpAt becomes '1'. Elsewhere it becomes a
			// random bonus code. With a distance of 50, a power-up at row 30 is dropped and one at
			// row 60 is kept, moving the threshold to 100.
			if(currChar == 'J')	// power ups
			{
				// no power up in this mode
				if(CrossLevelVariables.instance.mode == CrossLevelVariables.gameMode.story && _powerUpAt > row)
				{
					currChar = '1';
				}
				else
				{
					// elegance is overrated
					currChar = DifficultyManager.TheInstance.currentDifficultySettings.getRandomBonusCode();
					
					_powerUpAt += _powerUpIncrease;
				}
			}
			else if(currChar == '7')	// multiplier
			{
				// no multipliers in this mode
				if(CrossLevelVariables.instance.mode == CrossLevelVariables.gameMode.story && _multiplierAt > row)
				{
					currChar = '1';
				}
				else
				{
					_multiplierAt += _multiplierIncrease;
				}
			}
			else if(currChar == 'S')	// small checkpoint
			{
				// A small checkpoint tile becomes plain floor and spawns a checkpoint on this row,
				// one per 'S' character.
				currChar = '1';
				GenerateCheckpoint(row, smallCheckpointPrefab);
			}
			#endregion
			
			// Characters without a CubeDefinition place nothing in their column.
			if(_cubeDefs.ContainsKey(currChar))
			{
				CubeDefinition currCube = _cubeDefs[currChar];
				
				#region death rays
				// Inside a death ray's reach, the destroyed character is used. The cube definition
				// switches only if that character has its own definition.
				if(_deathRayReach[i] >= row)
				{
					if(currChar != currCube.getDestroyedPatternChar())
					{
						currChar = currCube.getDestroyedPatternChar();
						
						if(_cubeDefs.ContainsKey(currChar))
						{
							currCube = _cubeDefs[currChar];
						}
					}
				}
				#endregion
				
				#region prev char check (boundaries, new obstacle or continuation of the previous one?)
				char prevChar;
				
				if(_patternReversed)
				{
					// When mirrored, RowWidth-i is the character read for screen column i-1. The
					// first column compares against '0'.
					prevChar = (i>0) ? obRow[RowWidth-i] : '0';
				}
				else
				{
					prevChar = (i>0) ? obRow[i-1] : '0';
				}
				#endregion
				
				// Cubes with boundaries spawn once per run of identical characters, at the run's
				// first screen column. Other cubes spawn in every column.
				if(!currCube.addBoundaries || prevChar != currChar)
				{
					// Rolling direction flips when the pattern is mirrored, or when it is not
					// mirrored for definitions marked inverted.
					generateObject(row, x, currCube.prefab,
						currCube.hasDirection && (currCube.inverted ? !_patternReversed : _patternReversed),
						currCube.alreadyInPlace || _cubesAlreadyInPlace);
					
					if(currCube.addBoundaries)
					{
						addBoundaries(obRow, i, _patternReversed);
					}
				}
				
				// setPowerUpType and flipTile act on the last object placed. That object belongs
				// to an earlier column when this column's spawn was skipped.
				if(currCube.isPowerUp)
				{
					setPowerUpType(currCube.powerUpType);
				}
				
				if(DifficultyManager.TheInstance.flipOddTiles)
				{
					// Checkerboard parity: at row 3, column 2, width 9, 3*9+2 = 29 is odd, so the
					// tile is flipped.
					flipTile(((row * RowWidth + i) % 2) == 1);
				}
			}
		}
		
		// generating checkpoints?
		if(generateCheckpoints && row > 0 && row % GenerateCylinders.TheInstance.cylinderLen == 0)
		{
			// Every cylinderLen rows: with 36, row 72 is segment 2, which gets a checkpoint only
			// if the player's speed increases there.
			int segment = row / GenerateCylinders.TheInstance.cylinderLen;
			
			if(!_endReached && MovePlayer.TheInstance.isSpeedIncrement(segment))
			{
				GenerateCheckpoint(row, smallCheckpointPrefab);
			}
		}
	}
	
	/// <summary>
	/// Shared between generateObject and the helpers that configure what it placed last.
	/// </summary>
	private GameObject obj;
	private CubeFastAccessors objAccessors;
	private void generateObject(int row, int x, GameObject prefab, bool inverted, bool alreadyAtPlace)
	{
		if(prefab)
		{
			obj = ObjectPool.instance.GetObjectForType(prefab.name, false); 
			
			objAccessors = obj.GetComponent<CubeFastAccessors>();
			tmpVector.x = x;
			
			// The parent is set first, so the position below is local to groundParent.
			obj.transform.parent = groundParentTransform;
			
			// randomized starting postion
			if(alreadyAtPlace)
			{
				tmpVector.y = 0;
			}
			else
			{
				// Row 0 starts at exactly -1; later rows start between -1.6 and -1.
				tmpVector.y = -1;
				
				if(row > 0)
				{
					tmpVector.y -= UnityEngine.Random.Range(0.0f, 0.6f);
				}
			}
			
			tmpVector.z = row;
			
			obj.transform.localPosition = tmpVector;
			
			// inverting the prefab if needed
			if(inverted)
			{
				RollingObstacleBase rb = objAccessors.rollingObstacleScript;
				if(rb)
				{
					rb.invertDirection();
				}
			}
			
			// setting prefab material
			foreach(SetGroundMaterialFromDifficulty setMatScript in objAccessors.setGroundMaterialScripts)
			{
				setMatScript.setMaterial();
			}
		}
	}
	
	private void setPowerUpType(PowerUpTrigger.powerUpType type)
	{
		PowerUpTrigger powerup = objAccessors.powerUpScript;
		
		if(powerup != null)
		{
			powerup.setType(type);
		}
	}
	
	public void flipTile(bool flipped)
	{
		FlipOnAxis flipScript = objAccessors.flipScript;
		
		if(flipScript != null)
		{
			flipScript.Flip(flipped);
		}
	}
	
	/// <summary>
	/// Works in string indexes. Zeros on each side widen the bounds, identical characters before
	/// the first zero add to the width, and any other character stops the scan. For "00AA00000" at
	/// index 2: left bound 0, right bound 7, width 2, which become -4, 3, 2 after centering.
	/// </summary>
	private void addBoundaries(string patternRow, int index, bool reversed)
	{
		RollingObstacleBase rb = objAccessors.rollingObstacleScript;
		
		if(rb)
		{
			if(reversed)
			{
				index = RowWidth - index - 1;
			}
			
			char currChar = patternRow[index];
			
			int lbound = index;
			int rbound = index;
			int pwidth = 1;
			bool pwidthReached = false;
			for(int i = index-1; i >= 0; i--)
			{
				if(patternRow[i] == '0')
				{
					lbound --;
					pwidthReached = true;
				}
				else if(patternRow[i] == currChar)
				{
					if(!pwidthReached)
					{
						pwidth ++;
					}
				}
				else
				{
					break;
				}
			}
			
			pwidthReached = false;
			for(int i = index+1; i < RowWidth; i++)
			{
				if(patternRow[i] == '0')
				{
					rbound ++;
					pwidthReached = true;
				}
				else if(patternRow[i] == currChar)
				{
					if(!pwidthReached)
					{
						pwidth ++;
					}
				}
				else
				{
					break;
				}
			}
			
			lbound -= RowWidth / 2;
			rbound -= RowWidth / 2;
			
			if(reversed)
			{
				// For a mirrored pattern, the bounds are negated and swapped back into screen
				// coordinates.
				rb.setBoundaries(-rbound, -lbound, pwidth);
			}
			else
			{
				rb.setBoundaries(lbound, rbound, pwidth);
			}
		}
	}
	
	public void lowerObstacles()
	{
		LowerObstacles[] objs = groundParent.GetComponentsInChildren<LowerObstacles>();
		
		foreach(LowerObstacles obj in objs)
		{
			obj.lowerObstacle();
		}
	}
	
	public void fillHoles()
	{
		FillHoles[] objs = groundParent.GetComponentsInChildren<FillHoles>();
		
		foreach(FillHoles obj in objs)
		{
			obj.fillHole(true);
		}
		
		_fillHolesScript.animate();
	}
	
	public void clearRowsBefore(int row)
	{
		PositionCube[] objs = groundParent.GetComponentsInChildren<PositionCube>();
		
		foreach(PositionCube obj in objs)
		{
			obj.removeIfBeforeRow(row);
		}
		
		DisappearWhenFar[] disappearingObjs = groundParent.GetComponentsInChildren<DisappearWhenFar>();
		
		foreach (DisappearWhenFar obj in disappearingObjs)
		{
			obj.removeIfBeforeRow(row);
		}
	}
	
	/// <summary>
	/// For power-ups up to lastRow, every type except extra lives is marked unused again; extra
	/// lives are marked used.
	/// </summary>
	public void resetUsedPowerups(int lastRow)
	{
		PowerUpTrigger[] objs = groundParent.GetComponentsInChildren<PowerUpTrigger>();
		
		foreach(PowerUpTrigger obj in objs)
		{
			if(obj.Row <= lastRow)
			{
				if(obj.Type != PowerUpTrigger.powerUpType.addLife)
				{
					obj.setUsed(false);
				}
				else
				{
					obj.setUsed(true);
				}
			}
		}
	}
	
	private GameObject _checkpointObj;
	private Transform _checkpointTransform;
	/// <summary>
	/// A finish line is always placed. Small checkpoints are skipped at maximum speed. The object
	/// sits midway past its row.
	/// </summary>
	private void GenerateCheckpoint(int row, GameObject prefab, bool endLine = false)
	{
		if(prefab)
		{
			// no checkpoints at maximum speed!
			// but they are play-relevant in story mode!
			if(endLine || !MovePlayer.TheInstance.atMaximumSpeed())
			{
				_checkpointObj = ObjectPool.instance.GetObjectForType(prefab.name, false);
				_checkpointTransform = _checkpointObj.transform;
				
				_checkpointTransform.localPosition = new Vector3(0, 0, row + 0.5f);
				_checkpointTransform.parent = groundParentTransform;
			}
		}
	}
	
	private GameObject _drayobj;
	private float _drayNotifSpeed;
	public void activateDeathRay(int row, int column, AudioClip fireSound, GameObject deathRayPrefab)
	{
		// A column that is already counting down ignores new activations.
		if(!_deathRayActive[column])
		{
			_deathRayActive[column] = true;
			// Recorded for the next respawn: a ray fired at row 100 destroys that column up to row
			// 155.
			_deathRayNextReach[column] = row + 55;
			
			StartCoroutine(doActivateDeathRay(column, fireSound, deathRayPrefab));
		}
	}
	
	public IEnumerator doActivateDeathRay(int column, AudioClip fireSound, GameObject deathRayPrefab)
	{
		// Notification time is 10 divided by the player's speed: at speed 20 it is 0.5 s, and the
		// ray spawns 1.5 s later.
		_drayNotifSpeed = 10f / MovePlayer.TheInstance.Speed;
		if(deathRayNotifications.Length > column)
		{
			deathRayNotifications[column].gameObject.SetActive(true);
			deathRayNotifications[column].StartNotification(_drayNotifSpeed);
		}
		
		yield return new WaitForSeconds(_drayNotifSpeed * 3);
		
		_drayobj = ObjectPool.instance.GetObjectForType(deathRayPrefab.name, false);
		
		// column-4 centers nine columns on -4 to 4. The ray starts 2 units behind the camera and
		// then follows it.
		_drayobj.transform.localPosition = new Vector3(column - 4, 0.6f, Camera.main.transform.position.z - 2);
		_drayobj.transform.parent = Camera.main.transform;
		
		if(deathRayNotifications.Length > column)
		{
			deathRayNotifications[column].gameObject.SetActive(false);
		}
		
		// Cleared once the ray spawns, so this column can fire again.
		_deathRayActive[column] = false;
		
		if(fireSound != null)
		{
			// The fire sound plays at most once per player row.
			if(!DeathRayAudioManager.TheInstance.alreadyPlayingFire(MovePlayer.TheInstance.Row))
			{
				DeathRayAudioManager.TheInstance.playFire(fireSound, MovePlayer.TheInstance.Row);
			}
			
			yield return new WaitForSeconds(fireSound.length);
		}
	}
	
	public void adjustForRespawn(int rowOfDeath)
	{
		resetUsedPowerups(rowOfDeath);
		
		for(int i = 0; i < _deathRayReach.Length; i ++)
		{
			_deathRayReach[i] = _deathRayNextReach[i];
		}
	}
	
	public void quickRestart()
	{
		// block the coroutines
		StopAllCoroutines();
		
		// Every ray, its reaches and its notification are reset, because StopAllCoroutines has
		// cancelled pending rays.
		for(int i = 0; i < _deathRayActive.Length; i ++)
		{
			_deathRayActive[i] = false;
			_deathRayReach[i] = -1;
			_deathRayNextReach[i] = -1;
			
			if(deathRayNotifications.Length > i
				&& deathRayNotifications[i] != null
				&& deathRayNotifications[i].gameObject.activeSelf)
			{
				deathRayNotifications[i].gameObject.SetActive(false);
			}
		}
		
		if(DeathRayAudioManager.TheInstance != null)
		{
			DeathRayAudioManager.TheInstance.quickRestart();
		}
		
		gameObject.transform.localPosition = _startPosition;
		
		PositionCube[] existing = groundParent.GetComponentsInChildren<PositionCube>();
		foreach (PositionCube cube in existing)
		{
			cube.remove();
		}
		
		DisappearWhenFar[] existingDisappearing = groundParent.GetComponentsInChildren<DisappearWhenFar>();
		foreach (DisappearWhenFar cube in existingDisappearing)
		{
			cube.remove();
		}
		
		// Start restarts TheUpdate. Coroutines were stopped first, so only one TheUpdate runs.
		Start();
	}
}
