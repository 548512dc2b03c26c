/*
 * Drives keyboard and controller navigation of a theme menu laid out as a vertical column of
 * entries and a row of mode buttons. Arrow keys move the highlight through the enabled items with
 * wrap-around, Return sends OnClick to currentSelected, and Update repeats the highlight every
 * frame. setVerticalButton and setHorizonatlButton select a given button object directly.
 * refreshHorizontalEnabled reads unlock state from levelsDataManager for the highlighted theme.
 * Highlight messages are sent only when not on mobile or when a controller is connected.
 */
using UnityEngine;





public class themeSelectKeyboardControl : MonoBehaviour {
	public static themeSelectKeyboardControl instance;

	public GameObject[] verticalButtons;
	public GameObject[] horizontalButtons;
	private UIButton[] verticalUIBUttons;
	private UIButton[] horizontalUIButtons;
	public GameObject[] backDisable;

	/// <summary>
	/// The sizes are fixed: horizontalEnabled covers three mode buttons and verticalEnabled five
	/// entries, so the button arrays must match.
	/// </summary>
	private bool[] horizontalEnabled = new bool[3];
	private bool[] verticalEnabled = new bool[5];

	public int startingHorizontal;

	private int currentHorizontal=-1;
	private int currentVertical=-1;

	/// <summary>
	/// levelsIndex stays 0, so story is slot 0 and endless slot 1; slot 2 is always enabled after a
	/// refresh.
	/// </summary>
	private int endlessIndex = 1;
	public int backIndex;
	private int levelsIndex;

	private int i;


	private GameObject currentSelected;

	public GameObject[] lockNotificationObjects;

	void Awake(){
		instance = this;
		verticalUIBUttons = new UIButton[verticalButtons.Length];
		horizontalUIButtons = new UIButton[horizontalButtons.Length];

		for (i = 0; i < horizontalButtons.Length; i++) {
			horizontalUIButtons[i] = horizontalButtons[i].GetComponent<UIButton>();
		}
		for (i = 0; i < verticalButtons.Length; i++) {
			verticalUIBUttons[i] = verticalButtons[i].GetComponent<UIButton>();
		}

	}
	
	void OnEnable(){
		refreshVerticalEnabled ();
		if (!keyboardControlImprove.isMobile || keyboardControlImprove.isControllerConnected) {
			// Starts on the endless slot when the game mode is endless, and on the story slot
			// otherwise.
			currentHorizontal = CrossLevelVariables.instance.mode == CrossLevelVariables.gameMode.endless ? endlessIndex : levelsIndex;
			setSelectedHorizontal (horizontalButtons[currentHorizontal], true);
		foreach (GameObject obj in backDisable) {
			obj.SetActive (true);
		}
		foreach(GameObject button in horizontalButtons){
			button.SendMessage("OnHover",false);
		}
		}
	}

	public void refreshHorizontalEnabled(){
		// The last vertical entry is not a theme, so it is skipped; currentVertical must already
		// index a theme.
		if (levelsDataManager.instance!=null && currentVertical<verticalButtons.Length-1) {
			if(levelsDataManager.instance.isThemeUnlocked(levelsDataManager.instance.availableThemes[currentVertical])){
				horizontalEnabled[levelsIndex]=levelsDataManager.instance.isStoryUnlocked(levelsDataManager.instance.availableThemes[currentVertical]);
				horizontalEnabled[endlessIndex] = levelsDataManager.instance.isEndlessUnlocked(levelsDataManager.instance.availableThemes[currentVertical]);
				foreach(GameObject lockNotificationObject in lockNotificationObjects){
					NGUITools.SetActive(lockNotificationObject,false);
				}
			}else{
				// A locked theme leaves both modes enabled and shows the lock notices instead.
				horizontalEnabled[levelsIndex] = true;
				horizontalEnabled[endlessIndex] = true;
				foreach(GameObject lockNotificationObject in lockNotificationObjects){
					NGUITools.SetActive(lockNotificationObject,true);
				}
			}
			horizontalUIButtons[levelsIndex].isEnabled = horizontalEnabled[levelsIndex];
			horizontalUIButtons [levelsIndex].UpdateColor (horizontalUIButtons [levelsIndex].isEnabled, true);
			
			horizontalButtons [levelsIndex].SendMessage ("checkLocked",SendMessageOptions.DontRequireReceiver);
			
			horizontalUIButtons [endlessIndex].isEnabled = horizontalEnabled [endlessIndex];
			horizontalUIButtons [endlessIndex].UpdateColor (horizontalUIButtons [endlessIndex].isEnabled, true);
			horizontalButtons [endlessIndex].SendMessage ("checkLocked",SendMessageOptions.DontRequireReceiver);

			horizontalEnabled[2]=true;

			// If the selected mode has just become disabled, the selection moves right to the next
			// enabled one.
			if(currentHorizontal>=0 && currentHorizontal<horizontalEnabled.Length && !horizontalEnabled[currentHorizontal]){
				moveHorizontalSelection(1);
			}
		}
	}

	public void refreshVerticalEnabled(){
		if (levelsDataManager.instance != null) {
			// Every entry is enabled; the last one's flag is set but its button is not updated.
			for(i=0; i<verticalEnabled.Length-1; i++){
				verticalEnabled[i]=true;
				verticalUIBUttons[i].isEnabled = verticalEnabled[i];
				verticalUIBUttons[i].UpdateColor(verticalUIBUttons[i].isEnabled,true);

			}
			verticalEnabled[verticalEnabled.Length-1]=true;
		}
	}

	public void setVerticalButton(GameObject button){
		for (int i=0; i<verticalButtons.Length; i++) {
			if(verticalButtons[i]==button){
				if(verticalEnabled[i]){
					if(currentVertical>=0){
						setUnselectedVertical(verticalButtons[currentVertical]);
					}
					currentVertical = i;
					setSelectedVertical(verticalButtons[currentVertical],false);
				}else{
					if(currentVertical>=0){
						setUnselectedVertical(verticalButtons[currentVertical]);
					}
					// Choosing a disabled entry falls back to entry 0.
					currentVertical = 0;
					setSelectedVertical(verticalButtons[0],false);
				}
			}
		}

		// The error appears only while nothing has ever been selected; a missing button after an
		// earlier selection logs nothing.
		if (currentVertical == -1) {
			Debug.LogError ("Button not in the vector");
		}
	}

	public void setHorizonatlButton(GameObject button){
		for (int i=0; i<horizontalButtons.Length; i++) {
			if(horizontalButtons[i]==button){
				if(horizontalEnabled[i]){
					if(currentHorizontal>=0){
						setUnselectedHorizontal(horizontalButtons[currentHorizontal]);
					}
					currentHorizontal = i;
					setSelectedHorizontal(horizontalButtons[currentHorizontal]);
				}else{
					if(currentHorizontal>=0){
						setUnselectedHorizontal(horizontalButtons[currentHorizontal]);
					}
					currentHorizontal = 0;
					setSelectedHorizontal(horizontalButtons[currentHorizontal]);
				}
			}
		}
	}



	/// <summary>
	/// sendKeyboardEvent adds OnKeyboardSelect on top of the highlight; inactive objects get
	/// neither.
	/// </summary>
	private void setSelectedVertical(GameObject obj, bool sendKeyboardEvent=true){
		if (!keyboardControlImprove.isMobile || keyboardControlImprove.isControllerConnected) {
			if (obj.activeSelf) {

					obj.SendMessage ("keyboardHighLight", true,SendMessageOptions.DontRequireReceiver);
                    
					
					if(sendKeyboardEvent)
						obj.SendMessage ("OnKeyboardSelect",SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	private void setUnselectedVertical(GameObject obj){
		if (!keyboardControlImprove.isMobile || keyboardControlImprove.isControllerConnected) {
			if (obj.activeSelf) {

					obj.SendMessage ("keyboardHighLight", false,SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// setSelected also makes obj the target of Return.
	/// </summary>
	private void setSelectedHorizontal(GameObject obj,bool setSelected=true){
		if (!keyboardControlImprove.isMobile || keyboardControlImprove.isControllerConnected) {
			if (obj.activeSelf) {

					obj.SendMessage ("keyboardHighLight", true,SendMessageOptions.DontRequireReceiver);
					if(setSelected)
						currentSelected = obj;

					
			}
		}
	}

	private void setUnselectedHorizontal(GameObject obj){
		if (!keyboardControlImprove.isMobile || keyboardControlImprove.isControllerConnected) {
			if (obj.activeSelf) {
					obj.SendMessage ("keyboardHighLight", false,SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	void OnKey (KeyCode key) {
		switch (key) {
		case KeyCode.LeftArrow:
			moveHorizontalSelection(-1);
			break;
		case KeyCode.RightArrow:
			moveHorizontalSelection(1);
			break;
		case KeyCode.UpArrow:
			moveVerticalSelection(-1);
			break;
		case KeyCode.DownArrow:
			moveVerticalSelection(1);
			break;
		case KeyCode.Return:
			// currentSelected must be set before Return arrives.
			currentSelected.SendMessage("OnClick");
			break;
		}
	}

	private void moveVerticalSelection(int direction){
		// Adding the length keeps the index non-negative when wrapping: with 5 entries, moving -1
		// from 0 gives 4.
		int index = (currentVertical + direction + verticalButtons.Length) % verticalButtons.Length;
		if (verticalEnabled [index]) {
			// Leaving the back entry reactivates backDisable and hands Return back to the current
			// mode button; entering it hides those objects and points Return at the back button.
			if(currentVertical==backIndex){
				foreach(GameObject obj in backDisable){
					obj.SetActive(true);
				}
				currentSelected = horizontalButtons[currentHorizontal];
			}	
		setUnselectedVertical (verticalButtons[currentVertical]);
			currentVertical = index;
		setSelectedVertical (verticalButtons[currentVertical]);
			if(currentVertical==backIndex){
				foreach(GameObject obj in backDisable){
					obj.SetActive(false);
				}
				currentSelected = verticalButtons[backIndex];
			}	
		}else{
			// A disabled target is skipped by retrying with a step one larger in the same
			// direction, so -1 becomes -2.
			moveVerticalSelection(direction+(int)Mathf.Sign(direction));
		}
	}
	
	private void moveHorizontalSelection(int direction){
		// Mode changes are ignored while the back entry is selected.
		if (currentVertical != backIndex) {
			int index = (currentHorizontal + direction + horizontalButtons.Length)
				% horizontalButtons.Length;
			if (horizontalEnabled [index]) {
				setUnselectedHorizontal (horizontalButtons[currentHorizontal]);
				currentHorizontal = index;
				setSelectedHorizontal (horizontalButtons[currentHorizontal]);
			} else {
				// With 3 modes, the selection at 2 and slot 0 disabled, +1 retries as +2 and lands
				// on 1.
				moveHorizontalSelection(direction+(int)Mathf.Sign(direction));
			}
		}
	}

	/// <summary>
	/// Re-sending the highlight each frame keeps the current pair lit even if something else turned
	/// it off. The false arguments skip OnKeyboardSelect and leave currentSelected unchanged.
	/// </summary>
	void Update(){
		if (!keyboardControlImprove.isMobile || keyboardControlImprove.isControllerConnected) {
			if(currentVertical>=0){
				setSelectedVertical (verticalButtons[currentVertical],false);
			}
			if(currentHorizontal>=0){
				setSelectedHorizontal (horizontalButtons[currentHorizontal],false);
			}
		}
	}
}
