/*
 * Drives a rotating theme preview through four states using NGUI position and rotation tweens.
 * Start restores the last chosen theme and places the object for its initial state. setPreview,
 * setIdle and hide move it between idle, preview and hidden, and in preview leftPressed and
 * rightPressed turn the model to the next theme. Each transition is ignored while
 * mainMenuTabManager reports acting. While a rotation runs the state is rotating, so every other
 * call is ignored until it finishes and the chosen theme reaches the label, CrossLevelVariables
 * and PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class rotatingPreview : MonoBehaviour {
	public Vector3 rotationVector;
	public Vector3 previewPosition;
	public Vector3 hiddenPosition;
	public float transitionDuration;
	public float rotationDuration;
	public Vector3 idleFrom;
	public Vector3 idleTo;
	public float idleDuration;
	
	private Transform myTransform;
	private TweenPosition myTP;
	private TweenRotation myTR;
	public int numberOfThemes;
	public int currentTheme;
	public UILabel themeNameLabel;
	public state currentState;
	private Vector3 temp;
	public enum state { idle, preview, rotating, hidden };
	
	// Use this for initialization
	void Start () {
		//GetComponent component and initialize state
		if(PlayerPrefs.HasKey("lastTheme") && levelsDataManager.instance.availableThemes.Contains(PlayerPrefs.GetString("lastTheme"))) {
			// A saved lastTheme that is no longer available is ignored, and the inspector value of
			// currentTheme is kept.
			currentTheme = levelsDataManager.instance.availableThemes.IndexOf(PlayerPrefs.GetString("lastTheme"));
		}
		themeNameLabel.text = levelsDataManager.instance.availableThemes[currentTheme];
		CrossLevelVariables.instance.theme = levelsDataManager.instance.availableThemes[currentTheme];
		myTransform = transform;
		myTP = GetComponent<TweenPosition>();
		myTR = GetComponent<TweenRotation>();
		switch(currentState) {
			case state.idle:
				myTransform.position = idleFrom;
				myTP.style = UITweener.Style.PingPong;
				myTP.from = idleFrom;
				myTP.to = idleTo;
				myTP.duration = idleDuration;
				PlayPosition();
				break;
			case state.preview:
				myTransform.position = previewPosition;
				myTransform.rotation = Quaternion.Euler( calculateTargetRotation() );
				break;
			default:
				myTransform.position = hiddenPosition;
				break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(currentState == state.idle) {
			// Spins at rotationVector degrees per second, only in idle, on top of the PingPong
			// position tween.
			myTransform.Rotate( rotationVector * Time.deltaTime );
		}
	}
	
	public void setPreview() {
		if(currentState == state.idle || currentState == state.hidden) {
			if (mainMenuTabManager.instance.acting==false) {
				// Stops a doSetIdle that is still waiting, so its later PingPong setup cannot
				// overwrite this transition.
				StopAllCoroutines();
				currentState = state.preview;
				myTP.style = UITweener.Style.Once;
				myTP.from = myTransform.position;
				myTP.to = previewPosition;
				myTP.duration = transitionDuration;
				PlayPosition();
				myTR.from = myTransform.rotation.eulerAngles;
				myTR.to = calculateTargetRotation();
				myTR.duration = transitionDuration;
				PlayRotation();
			}
		}
	}
	
	public void setIdle() {
		if(currentState == state.preview || currentState == state.hidden) {
			if (mainMenuTabManager.instance.acting==false) {
				StartCoroutine(doSetIdle());
			}
		}
	}
	
	IEnumerator doSetIdle() {
		currentState = state.idle;
		myTP.style = UITweener.Style.Once;
		myTP.from = myTransform.position;
		myTP.to = idleFrom;
		myTP.duration = transitionDuration;
		PlayPosition();
		// Polls every 0.02 s until the tween component is disabled, then starts bobbing between
		// idleFrom and idleTo.
		while(myTP.enabled) {
			yield return new WaitForSeconds(0.02f);
		}
		myTP.style = UITweener.Style.PingPong;
		myTP.from = myTP.to;
		myTP.to = idleTo;
		myTP.duration = idleDuration;
		PlayPosition();
	}
	
	public void leftPressed() {
		if(currentState == state.preview){
			if (mainMenuTabManager.instance.acting==false) {
				currentTheme--;
				// Wraps below zero: with 3 themes, theme 0 becomes (-1 + 3) % 3 = 2.
				currentTheme = (currentTheme + numberOfThemes) % numberOfThemes;
				currentState = state.rotating;
				StartCoroutine(themeChanged());
			}
		}
	}
	
	public void rightPressed() {		
		if(currentState == state.preview) {
			if (mainMenuTabManager.instance.acting==false) {
				currentTheme++;
				// Wraps past the end: with 3 themes, theme 2 becomes 3 % 3 = 0.
				currentTheme = currentTheme % numberOfThemes;
				currentState = state.rotating;
				StartCoroutine(themeChanged());
			}
		}
	}
	
	IEnumerator themeChanged() {
		myTR.from = myTransform.rotation.eulerAngles;
		myTR.to = calculateTargetRotation();
		myTR.duration = rotationDuration;
		PlayRotation();
		while(myTR.enabled) {
			yield return new WaitForSeconds(0.02f);
		}
		// The label, the shared theme and the saved theme update only after the rotation ends.
		themeNameLabel.text = levelsDataManager.instance.availableThemes[currentTheme];
		CrossLevelVariables.instance.theme = levelsDataManager.instance.availableThemes[currentTheme];
		PlayerPrefs.SetString("lastTheme", levelsDataManager.instance.availableThemes[currentTheme]);
		currentState = state.preview;
	}
	
	Vector3 calculateTargetRotation() {
		//target rotation is in 360/numberOfThemes degrees step
		float y = 0;
		// This uses integer division. 3 themes give 120-degree steps, so theme 2 faces 240
		// degrees; 7 themes give 51-degree steps.
		y += currentTheme * (360/numberOfThemes);
		return new Vector3(0, y, 0);
	}
	
	public void hide() {
		if(currentState == state.preview || currentState == state.idle) {
			if (mainMenuTabManager.instance.acting==false) {
				// Stops a pending doSetIdle, as setPreview does.
				StopAllCoroutines();
				currentState = state.hidden;
				myTP.style = UITweener.Style.Once;
				myTP.from = myTransform.position;
				myTP.to = hiddenPosition;
				myTP.duration = transitionDuration;
				PlayPosition();
			}
		}
	}
	
	void PlayPosition() {
		// Rewinds before playing, so each newly set from/to pair runs from its start.
		myTP.Reset();
		myTP.Play(true);
	}
	
	void PlayRotation() {
		myTR.Reset();
		myTR.Play(true);
	}
}
