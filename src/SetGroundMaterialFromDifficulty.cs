/*
 * Chooses this ground tile's material from a text pattern in the difficulty settings, using the
 * tile's world position. Callers run setMaterial to apply it. Awake must run first because the
 * index lookup uses the cached transform. invertHalfOffset and restoreHalfOffset move the pattern
 * column by nine between the two half layouts.
 */
using UnityEngine;

public class SetGroundMaterialFromDifficulty : MonoBehaviour {
	private int currentIndex;
	private DifficultyManager.DifficultyLevel _current = DifficultyManager.DifficultyLevel.medium;
	
	public int halfOffset;
	/// <summary>
	/// True only between invertHalfOffset and the matching restoreHalfOffset, so a restore without
	/// a prior invert leaves halfOffset alone.
	/// </summary>
	public bool _halfOffsetToRestore;
	
	private Renderer myRenderer;
	private Transform myTransform;
	
	private bool _firstRun;
	private int _originalHalfOffset;
	
	private Material[] mats;
	private string[] decoPattern;
	private int _index;
	
	void Awake () {
		myRenderer = renderer;
		myTransform = transform;
		
		_originalHalfOffset = halfOffset;
		_firstRun = true;
	}

	private int x;
	private int z;
	/// <summary>
	/// Besides returning the index, this getter refreshes mats and decoPattern from the current
	/// settings, and setMaterial relies on that side effect. Each pattern row is a string of digit
	/// characters.
	/// </summary>
	private int myIndex {
		get {
			mats = DifficultyManager.TheInstance.currentDifficultySettings.groundMaterials;
			decoPattern = DifficultyManager.TheInstance.currentDifficultySettings.groundDecorationPattern;
			
			if (decoPattern.Length <= 0 )
				return 0;
			
			// Example: position x = -2 with halfOffset 1 gives column -2 + 4 + 9 = 11. Position z
			// = 7 with a 5-row pattern gives row 2.
			x = (int)myTransform.position.x + 4 + halfOffset * 9;
			z = (int)myTransform.position.z % decoPattern.Length;
			
			// Turns the digit character into its number and wraps it to the material count. For
			// example, '3' with 2 materials selects material 1.
			return ( decoPattern[ z ][ x ] - '0' ) % mats.Length;
        }			
    }
	
	public void invertHalfOffset() {
		// Computed from the original value rather than the current one, so calling it twice still
		// gives the same inverted offset: 0 becomes 1 and 1 becomes 0.
		halfOffset = 1 - _originalHalfOffset;
		_halfOffsetToRestore = true;
	}
	
	public void restoreHalfOffset() {
		if (_halfOffsetToRestore) {
			halfOffset = _originalHalfOffset;
			_halfOffsetToRestore = false;
		}
	}
	
	public void setMaterial() {
		if ( DifficultyManager.TheInstance != null ) {
			if ( DifficultyManager.TheInstance.currentDifficulty != _current || myIndex != currentIndex || _firstRun) {
				_current = DifficultyManager.TheInstance.currentDifficulty;
				// Must come before the next line, because reading myIndex is what loads mats for
				// the current difficulty.
				currentIndex = myIndex;
				
				myRenderer.sharedMaterial = mats[ currentIndex ];
				
				_firstRun = false;
			}
			
		}
	}


}
