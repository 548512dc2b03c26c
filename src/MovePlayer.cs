using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class MovePlayer : MonoBehaviour
//enumerations
{
    public enum deadBy {
        unknown = -1,
        falling,
        collision,
        victory,
    }   
    public enum fallDirection {
        forward,
        left,
        right,
    }

	
    public static float joystickDeathZone = 0.4f;
	
	public float Speed = 1;
	public float SpeedIncrement = 1;
	public float MaximumSpeed = 30;

    public float mobileDeviceSpeedMultiplier = 0.8f;

    public float horizontalSpeedRatio = 0.625f;

	public int SpeedIncrementSegments = 2;


    public const float powerUpShieldDuration = 240;
    public const float powerUpGhostShipDuration = 40;
    public const float powerUpTimeManipulationDuration = 32;
    public const float laserChargeTime = 3;
    public const float machineGunDuration = 36;
    public const float shrinkDuration = 64;
    public const float energySphereDuration = 32;
    public const float invulnerabilityDuration = 24;
    public const float freezeDuration = 40;
    public const float vortexDuration = 24;

    public GameObject[] ShipModels;
    PlayerResizableCollider resizableCollider;
    public static MovePlayer TheInstance;

    float fallingSpeed = 1;

    int _pauseTouchZone;
    int _leftTouchZone;
    float _originalMaxSpeed;
 
    bool _waiting = true;
    float _horizontalSpeed;
    bool _moving;
    bool _died;
    public float diedAt {get; private set;}
    bool _falling;

    bool _levelEnded;

    fallDirection _fallDirection;

    Transform myTransform, cubeGeneratorTransform, mainCameraTrasform;
    Camera mainCamera, nguiCamera;
    DisintegrateMaterial disintegrateScript;
      
    public GameObject pauseMenu;
    public GameObject victoryScreen;
    public GameObject gameOverScreen;
    public GameObject attractModeLabel;
	public GameObject tutorialOverlay;
    public GameObject localScoresScreen;
    public GameObject endOfDemoScreen;
    public GameObject demoWatermark;
    public GameObject currentLevelOverlay;
    Collider gameCenterButtonCollider;
    Collider[] leaderboardButtonColliders;
	
     SteerShip steerScript;
     PlayerTrail trail;
     TrailRenderer victoryTrail;

     int _touchDirection = 0, _prevTouchDirection = 0;

    public bool noObstaclesMode, invincibleMode, testPowerupMode, testDifficultyMode, testPatternsMode;
    public bool isCheating { get { return (noObstaclesMode || invincibleMode || testPowerupMode || testDifficultyMode); }}

    public int rowsToGenerateAtOnce = 1;

    public UISprite countdownSprite;
    public UISprite GhostCountdownSprite;
    public UISprite ShieldCountdownSprite;
    public UISprite TimeCountdownSprite;
    public UISprite LaserCountdownSprite;
    public UISprite ShrinkCountdownSprite;
    public UISprite MachineGunCountdownSprite;
    public UISprite EnergySphereCountdownSprite;
    public UISprite InvulnerabilityCountdownSprite;
    public UISprite VortexCountdownSprite;
    public UISprite FreezeCountdownSprite;

    public float gameTime {
        get {
            if (_endTime > _startTime) {
                return _endTime - _startTime;
            }
            return Time.time - _startTime;
        }
    }
    public int frameRate {
        get { return (int) (_numOfFrames / gameTime); }
    }
    float _startTime, _endTime;
    int _numOfFrames;
	
    private Vector3 tmpVector = new Vector3(0,0,0);

    public MovePlayer.deadBy causeOfDeath {get; private set;}

    public bool AttractMode {
        get { return _waiting; }
    }

    internal PlayerShield shield;
    internal PlayerGhostShip ghostShip;
    internal PlayerInvulnerability invulnerability;
    internal FireLaser laser;
    internal FireCannon cannon;
    internal PlayerEnergySphere energySphere;
    internal playerVortex vortex;

    public PowerUpHandler powerUpShield;
    public PowerUpHandler powerUpGhostShip;
    public PowerUpHandler powerUpLaser;
    public PowerUpHandler powerUpTimeManipulation;
    public PowerUpHandler powerUpShrink;
    public PowerUpHandler powerUpMachinegun;
    public PowerUpHandler powerUpEnergySphere;
    public PowerUpHandler powerUpInvulnerability;
    public PowerUpHandler powerUpFreeze;
    public PowerUpHandler powerUpVortex;


    public int respawnRows = 8;

    public float TimeManipulation = 1;

    float startingCameraZ;

    void Awake () {
        TheInstance = this;

        myTransform = gameObject.transform;
        InstantiateShip();

        mainCamera = Camera.main;
        nguiCamera = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("2D GUI"));

        shield = gameObject.GetComponentInChildren<PlayerShield>();
        ghostShip = gameObject.GetComponentInChildren<PlayerGhostShip>();
        invulnerability = gameObject.GetComponentInChildren<PlayerInvulnerability>();
        laser = gameObject.GetComponentInChildren<FireLaser>();
        cannon = gameObject.GetComponentInChildren<FireCannon>();
        energySphere = gameObject.GetComponentInChildren<PlayerEnergySphere>();
        vortex = gameObject.GetComponentInChildren<playerVortex>();

        disintegrateScript = gameObject.GetComponentInChildren<DisintegrateMaterial>();
        _originalDisintegrateStep = disintegrateScript.step;
        Time.timeScale = 1;

        steerScript = gameObject.GetComponentInChildren<SteerShip>();
		trail = gameObject.GetComponentInChildren<PlayerTrail>();

        victoryTrail = gameObject.GetComponentInChildren<TrailRenderer>();

        causeOfDeath = MovePlayer.deadBy.unknown;

        SetupPowerups();

        Stars = -1;

        _originalMaxSpeed = MaximumSpeed;
    }

    void showCursor(bool show) {
        if (Screen.fullScreen) {
            Screen.showCursor = show;
        }
    }

    void InstantiateShip() {
        foreach (GameObject model in ShipModels) {
            if (model.name == CrossLevelVariables.instance.shipName) {
                myShip = (GameObject) Instantiate(model);
                myShip.transform.parent = myTransform;
                myShip.transform.localPosition = Vector3.zero;
                myShip.transform.localRotation = Quaternion.identity;
                myShip.transform.localScale = new Vector3(1,1,1);

                resizableCollider = gameObject.GetComponentInChildren<PlayerResizableCollider>();

                break;
            }
        }
    }

	void resolutionChanged() {
        _pauseTouchZone = (int) mainCamera.ViewportToScreenPoint(new Vector3(0, 0.875f, 0)).y;
	}

    void Start () {
        _skipUpdate = true;

        Input.ResetInputAxes();

        _currentLevelOverlayRequests = 0;

        resolutionChanged();

        _leftTouchZone = Screen.width/2;

        startingCameraZ = mainCamera.transform.position.z;
        cubeGeneratorTransform = GenerateCubes.TheInstance.transform;
        if (mainCamera) {
            mainCameraTrasform = mainCamera.transform;
        }

		_moving = false;
        _died = false;
        diedAt = 0;
        _falling = false;
        _waiting = true;
        _levelEnded = false;

        _touchDirection = 0;
        _prevTouchDirection = 0;

        _originalY = myTransform.localPosition.y;
        _originalRotation = myTransform.localRotation;

        if (DifficultyManager.TheInstance != null) {
            Speed = DifficultyManager.TheInstance.currentDifficultySettings.startSpeed;
            SpeedIncrement = DifficultyManager.TheInstance.currentDifficultySettings.speedIncrement;

            if (resizableCollider != null) {
                resizableCollider.resizeCollider(Speed);
            }
        }

        switch (Application.platform) {
        case RuntimePlatform.Android:
        case RuntimePlatform.IPhonePlayer:
        case RuntimePlatform.WP8Player:
            Speed *= mobileDeviceSpeedMultiplier;
            SpeedIncrement *= mobileDeviceSpeedMultiplier;
            MaximumSpeed *= mobileDeviceSpeedMultiplier;
            break;
        default:
            break;
        }
        _horizontalSpeed = Speed*horizontalSpeedRatio;

        autoAdjustFOV = true;

        StartCoroutine("GenerateWhileWaiting");

		if (trail != null) {
			trail.setLengthNow(Mathf.Min(Speed, 4));
		}

		if (isTutorialToBeShown) {
			NGUITools.SetActive(attractModeLabel, false);
			attractModeLabel = tutorialOverlay;
		}

        NGUITools.SetActive(attractModeLabel, true);
        if (demoWatermark != null) {
            NGUITools.SetActive(demoWatermark, CrossLevelVariables.instance.demoMode);
        }
    }

	bool isTutorialToBeShown {
		get {
			return CrossLevelVariables.instance.mode == CrossLevelVariables.gameMode.story && 
				tutorialOverlay != null && keyboardControlImprove.isMobile;
		}
	}

    bool IsClickingMenu() {
        if (gameCenterButtonCollider != null) {
            return gameCenterButtonCollider.Raycast(nguiCamera.ScreenPointToRay(Input.mousePosition), out _hit, float.PositiveInfinity);
        } else if (leaderboardButtonColliders != null) {
            foreach (Collider collider in leaderboardButtonColliders) {
                if (collider.Raycast(nguiCamera.ScreenPointToRay(Input.mousePosition), out _hit, float.PositiveInfinity)) {
                    return true;
                }
            }
        }
        return false;
    }

    public void setLeaderboardButtonColliders(Collider[] colliders) {
        leaderboardButtonColliders = colliders;
    }
	
    public void UnpauseNextUpdate() {
        _unpauseNextUpdate = true;
    }

    void Update () {
        if (_skipUpdate) { // 2nd frame
            _skipUpdate = false;
            return;
        }

        _currTime = Time.time;

        if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.JoystickButton1)) {
            if (_died && CrossLevelVariables.instance.mode == CrossLevelVariables.gameMode.arcade) {
                RestartLevelNow();
            } else {
                IsPaused = !IsPaused; 
            }
            return;
        }
        #if !UNITY_IPHONE && !UNITY_ANDROID
        if (Input.GetMouseButton(0)) {
        #else
        {
        #endif
            if ((Input.mousePosition.y >= _pauseTouchZone) && !IsPaused && !NetworkScores.TheInstance.isEnteringName()) {
                IsPaused = true;
                return;
            }
        }

        if (_unpauseNextUpdate) {
            IsPaused = false;
            _unpauseNextUpdate = false;
            return;
        }

        if (_waiting) {
            //check the keyboard for start of game
            if (!IsPaused && (Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.Space) 
                    || (Input.GetMouseButtonUp(0) && !IsClickingMenu()) || Input.GetKeyUp(KeyCode.JoystickButton0))) {
					_waiting = false;
					StopCoroutine("GenerateWhileWaiting");
					SoundtrackManager.TheInstance.fade(0.1f);
					Voices.TheInstance.Play(Voices.VoiceEffect.begin);
					
					NetworkScores.TheInstance.hideTopScores();
					HideLocalScoresWindow();
					
					if(attractModeLabel) {
						NGUITools.SetActive(attractModeLabel, false);
					}
		
					if (trail != null) {
						trail.setLength(Speed);
					}
				}
        } else {
            if (autoAdjustFOV && _targetFOV != mainCamera.fieldOfView) {
                adjustFOV();
            }
            if (_targetScale != myTransform.localScale) {
                adjustScale();
            }

            if (_moving && !_ispaused) {
                _numOfFrames++;
            }

            if (_died) {
                if (_falling) {
                    animateFalling();
                }
                return;
            }

            if(_levelEnded) {
                _touchDirection = 0;
            } else {
    			//check the controller
    			_stickX = Input.GetAxisRaw("Horizontal");
    			
    			if (_stickX > joystickDeathZone) {
    				_touchDirection = 1;
    			} else if (_stickX < -joystickDeathZone) {
    				_touchDirection = -1;
    			} else {
                    _touchDirection = 0;
    			}
    			
    			//check multiple touches to see if steering or not
                if (_touchDirection == 0) {
            		for (_touchIndex = 0; _touchIndex < Input.touchCount; _touchIndex++) {
            			_lastTouch = Input.GetTouch(_touchIndex);
            			if ((_lastTouch.phase != TouchPhase.Ended) && (_lastTouch.phase != TouchPhase.Canceled)) {
                            if (_lastTouch.position.y < _pauseTouchZone) {
            					//This move would be valid, so check to see if it is left or right of the screen center line
            					if (_lastTouch.position.x < _leftTouchZone) {
            						_touchDirection = -1;
            					} else {
            						_touchDirection = 1;
            					}
            				}
            			}			
            		}
                }
            }

            if (steerScript != null && _touchDirection != _prevTouchDirection) {
                if (_touchDirection == 0) {
                    steerScript.GoStraight();
                } else if (_touchDirection > 0) {
                    steerScript.RollRight();
                } else {
                    steerScript.RollLeft();
                }
                _prevTouchDirection = _touchDirection;
            }

            powerUpTimeManipulation.checkElapsedAndUpdateCountdown(_currTime);
            
            powerUpShield.checkElapsedAndUpdateCountdown(_currTime);
            
            powerUpGhostShip.checkElapsedAndUpdateCountdown(_currTime);

            powerUpInvulnerability.checkElapsedAndUpdateCountdown(_currTime);

            if (powerUpLaser.checkElapsedAndUpdateCountdown(_currTime)) {
                laser.fire();
            }

            powerUpShrink.checkElapsedAndUpdateCountdown(_currTime);

            powerUpMachinegun.checkElapsedAndUpdateCountdown(_currTime);

            powerUpEnergySphere.checkElapsedAndUpdateCountdown(_currTime);

            powerUpVortex.checkElapsedAndUpdateCountdown(_currTime);

            powerUpFreeze.checkElapsedAndUpdateCountdown(_currTime);

            if (_moving) {
                _dt = Time.deltaTime;
                tmpVector.x = transform.localPosition.x + _horizontalSpeed * _touchDirection * _dt;
                tmpVector.x = Mathf.Min(5, Mathf.Max(-5, tmpVector.x));
                tmpVector.y = this.transform.localPosition.y;
                tmpVector.z = transform.localPosition.z + Speed*_dt*TimeManipulation;
                myTransform.localPosition = tmpVector;
                checkIfFalling();
            }
            
            RepositionFollowingObjects();
        
            if (!_moving && GenerateCubes.TheInstance.totRows >= GenerateCubes.TheInstance.rowsAhead) {
                startMoving();
            }
        }
    }

    void OnApplicationPause(bool pauseStatus) {
        if (!pauseStatus && !_dontTriggerFocusEvent && _moving) {
            IsPaused = true;
        }
    }

    bool _skipUpdate, _unpauseNextUpdate;
    float _currTime, _stickX;
    int _touchIndex; Touch _lastTouch;
    float _dt;
    Collider _tmpColl;
    bool _ispaused;
    GameObject _previouslySelected;
    bool _dontTriggerFocusEvent;
    int _currentLevelOverlayRequests;

    public LayerMask fallLayerMask;
    RaycastHit _hit;
    bool _isFallingRight, _isFallingLeft;
    Vector3 _fallCenter0, _fallCenter1, _fallCenter2, _fallRight0, _fallLeft0;

    public bool IsPaused {
        get { return _ispaused; }
        set {
            if (_levelEnded) {
                _ispaused = false;
                return;
            }

            if (value != _ispaused) {
                if (value) {
                    StopCoroutine("ResumeFromPause");
                    countdownSprite.enabled = false;
                    _previouslySelected = UICamera.selectedObject;

                    NGUITools.SetActive(pauseMenu, true);
                    if (isMoving) {
                        ShowCurrentLevelOverlay();
                    }
                    SoundtrackManager.TheInstance.Pause();
                    SimpleEffects.instance.disableAllEffects();
                    Time.timeScale = 0;
                } else {
                    NGUITools.SetActive(pauseMenu, false);
                    if (isMoving) {
                        HideCurrentLevelOverlay();
                    }

                    StartCoroutine("ResumeFromPause");
                }
                _ispaused = value;
            }
        }
    }

    public void ShowCurrentLevelOverlay() {
        if (currentLevelOverlay != null) {
            if (_currentLevelOverlayRequests == 0) {
                NGUITools.SetActive(currentLevelOverlay, true);
            }
            _currentLevelOverlayRequests++;
        }
    }

    public void HideCurrentLevelOverlay() {
        if (currentLevelOverlay != null && _currentLevelOverlayRequests > 0) {
            _currentLevelOverlayRequests--;
            if (_currentLevelOverlayRequests == 0) {
                NGUITools.SetActive(currentLevelOverlay, false);
            }
        }
    }

    public void increaseSpeed() {
        Speed += SpeedIncrement;
        if (Speed > MaximumSpeed) {
            Speed = MaximumSpeed;
        }
        _horizontalSpeed = Speed*horizontalSpeedRatio;
        Voices.TheInstance.Play(Voices.VoiceEffect.faster);

        if (trail != null) {
            trail.setLength(Speed);
            trail.boostEffect();
        }
        if (resizableCollider != null) {
            resizableCollider.resizeCollider(Speed);
        }
    }

    public void decreaseSpeed() {
        if (Speed > DifficultyManager.TheInstance.currentDifficultySettings.startSpeed) {
            Speed -= SpeedIncrement;
            _horizontalSpeed = Speed*horizontalSpeedRatio;
            if (trail != null) {
                trail.setLength(Speed);
            }
            if (resizableCollider != null) {
                resizableCollider.resizeCollider(Speed);
            }
        }
    }

    IEnumerator GenerateWhileWaiting() {
        while (true) {
            if (_waiting && GenerateCubes.TheInstance.totRows < GenerateCubes.TheInstance.rowsAhead) {
                cubeGeneratorTransform.Translate(Vector3.forward * rowsToGenerateAtOnce);
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    void OnTriggerEnter(Collider other) {
        handleCollision(other.gameObject);
    }

    void OnCollisionEnter(Collision collision) {
        handleCollision(collision.gameObject);
    }

    public bool shouldDestroyObstacle() {
        return (powerUpVortex.isActiveOrDissolving || powerUpShield.isActiveOrDissolving)
                        && !powerUpGhostShip.isActiveOrDissolving && !powerUpInvulnerability.isActiveOrDissolving;
    }

    public void handleCollision(GameObject otherObject) {
        if (!_died && !_levelEnded && otherObject.layer == (int)Layers.Obstacle
                && !powerUpGhostShip.isActiveOrDissolving && !powerUpInvulnerability.isActiveOrDissolving) {
            if (shield.isEnabled) {
                breakShield(otherObject);
            } else if (shield.isCompletelyDisabled && !powerUpVortex.isActiveOrDissolving) { 
                crash(otherObject.transform.position);
            }
        }
    }

    int getStars(int score, int maximum) {
        if (score >= maximum) {
            return 4;
        } else if (score >= maximum*0.7) {
            return 3;
        } else if (score >= maximum*0.4) {
            return 2;
        }
        return 1;
    }

    public int Stars {get; private set;}
    public void levelCompleted(float popupMenuDelay) {
        disableAllPowerups();
        int score = UpdateScore.TheInstance.currentScore;
        int maximumPossibleScore = GenerateCubes.TheInstance.currentLevelMaxScore;

        Stars = getStars(score, maximumPossibleScore);

        causeOfDeath = MovePlayer.deadBy.victory;
        sendGameStats();
        if (victoryScreen != null) {
            _levelEnded = true;
            UpdateScore.TheInstance.stopScoring();
            if (levelsDataManager.instance != null) {
                int previousScore = levelsDataManager.instance.getScore(CrossLevelVariables.instance.theme, 
                                                CrossLevelVariables.instance.difficulty, 
                                                CrossLevelVariables.instance.storyLevelNumber);
                if (score > previousScore) {
                    levelsDataManager.instance.setScore(CrossLevelVariables.instance.theme, 
                                                    CrossLevelVariables.instance.difficulty, 
                                                    CrossLevelVariables.instance.storyLevelNumber, score);
                    levelsDataManager.instance.setStars(CrossLevelVariables.instance.theme, 
                                                    CrossLevelVariables.instance.difficulty, 
                                                    CrossLevelVariables.instance.storyLevelNumber, Stars);
                    if (CrossLevelVariables.instance.storyLevelNumber < levelsDataManager.instance.numberOfLevels - 1) {
                        levelsDataManager.instance.unlockLevel(CrossLevelVariables.instance.theme,
                                                    CrossLevelVariables.instance.difficulty,
                                                    CrossLevelVariables.instance.storyLevelNumber + 1, true);
                    }
                    levelsDataManager.instance.SaveToFile();
                }
            }

            StartCoroutine(AnimateVictory(popupMenuDelay));
        } else {
            RestartLevelNow();
        }
    }

    void ShowVictoryMenu() {
        NGUITools.SetActive(victoryScreen, true);
        ShowCurrentLevelOverlay();

        bool isLastLevel = DifficultyManager.TheInstance.currentDifficultySettings.isLastLevel(CrossLevelVariables.instance.storyLevelNumber);

        starsManager starsMan = victoryScreen.gameObject.GetComponentInChildren<starsManager>();
        if (starsMan != null) {
            starsMan.stars = Stars;
            starsMan.setScore(UpdateScore.TheInstance.currentScore);
            if (isLastLevel && CrossLevelVariables.instance.difficulty == DifficultyManager.DifficultyLevel.extreme) {
                starsMan.disableNextLevelButton();
            }
        }
    }

    public void ShowLocalScoresWindow() {
        if (localScoresScreen != null) {
            NGUITools.SetActive(localScoresScreen, true);

            if (gameCenterButtonCollider == null) {
                gameCenterButtonCollider = localScoresScreen.GetComponentInChildren<BoxCollider>();
            }
        }
    }

    public void HideLocalScoresWindow() {
        if (localScoresScreen != null) {
            NGUITools.SetActive(localScoresScreen, false);
        }
    }

    IEnumerator AnimateVictory(float popupMenuDelay) {
        SoundtrackManager.TheInstance.fade(popupMenuDelay);
        
        float targetRow = Row + 80;
        _targetFOV = _fovVictory;
        autoAdjustFOV = true;
		Speed = MaximumSpeed;
		
        if (victoryTrail) {
            victoryTrail.enabled = true;
        }
        if (trail != null) {
            trail.setLength(Speed);
        }
        
        yield return new WaitForSeconds(popupMenuDelay*0.5f);
        Voices.TheInstance.Play(Voices.VoiceEffect.levelCompleted);
        ShowVictoryMenu();

        while (Row < targetRow) {
            yield return new WaitForSeconds(0.1f);
        }

        Speed = 0;
    }

    void endOfDemoReached() {
        if (endOfDemoScreen != null) {
            _levelEnded = true;
            NGUITools.SetActive(endOfDemoScreen, true);
        } else {
            RestartLevelNow();
        }
    }

    void levelFailed() {
        if (gameOverScreen != null) {
            _levelEnded = true;
            if (steerScript != null) {
                steerScript.Stop();
            }
            if (trail != null) {
                trail.turnOff();
            }

            disableAllPowerups();

            UpdateScore.TheInstance.stopScoring();
            NGUITools.SetActive(gameOverScreen, true);
            ShowCurrentLevelOverlay();
        } else {
            RestartLevelNow();
        }
    }

    void disableAllPowerups() {
        powerUpShield.Deactivate();
        powerUpGhostShip.Deactivate();
        powerUpLaser.Deactivate();
        powerUpMachinegun.Deactivate();
        powerUpShrink.Deactivate();
        powerUpEnergySphere.Deactivate();
        powerUpTimeManipulation.Deactivate();
        powerUpInvulnerability.Deactivate();
        powerUpFreeze.Deactivate();
        powerUpVortex.Deactivate();
    }

    void checkIfFalling() {
        if (invincibleMode || !isMoving 
                || powerUpInvulnerability.isActiveOrDissolving || (_levelEnded && CrossLevelVariables.instance.mode == CrossLevelVariables.gameMode.story)) {
            return;
        }

        _fallCenter0 = myTransform.localPosition + Vector3.forward * 0.3f;
        if (_fallCenter0.x < -4.5f) {
            fall(MovePlayer.fallDirection.left);
        } else if (_fallCenter0.x > 4.5f) {
            fall(MovePlayer.fallDirection.right);
        } else if (Physics.Raycast(_fallCenter0, Vector3.down, out _hit, 3, fallLayerMask) && _hit.transform.gameObject.layer == (int)Layers.Wall) {
            _fallCenter1 = myTransform.localPosition - Vector3.forward * 0.1f + Vector3.right * 0.05f;
            if (Physics.Raycast(_fallCenter1, Vector3.down, out _hit, 3, fallLayerMask) && _hit.transform.gameObject.layer == (int)Layers.Wall) {
                _fallCenter2 = myTransform.localPosition - Vector3.forward * 0.1f + Vector3.left * 0.05f;
                if (Physics.Raycast(_fallCenter2, Vector3.down, out _hit, 3, fallLayerMask) && _hit.transform.gameObject.layer == (int)Layers.Wall) {
                    _fallRight0 = myTransform.localPosition + Vector3.right * 0.2f;
                    _fallLeft0 = myTransform.localPosition + Vector3.left * 0.2f;
                    _isFallingRight = Physics.Raycast(_fallRight0, Vector3.down, out _hit, 3, fallLayerMask);
                    _isFallingRight = _isFallingRight && _hit.transform.gameObject.layer == (int)Layers.Wall;
                    _isFallingLeft = Physics.Raycast(_fallLeft0, Vector3.down, out _hit, 3, fallLayerMask);
                    _isFallingLeft = _isFallingLeft && _hit.transform.gameObject.layer == (int)Layers.Wall;

                    if (_isFallingLeft && !_isFallingRight) {
                        fall(MovePlayer.fallDirection.left);
                    } else if (_isFallingRight && !_isFallingLeft) {
                        fall(MovePlayer.fallDirection.right);
                    } else if (_isFallingRight && _isFallingLeft) {
                        fall(MovePlayer.fallDirection.forward);
                    }
                }
            }
        }
    }

    float _originalY; 
    Quaternion _originalRotation;

    public AudioClip shieldBrokenSound;

    public void crash (Vector3 impactPoint) {
        if (invincibleMode) {
            return;
        }

        _died = true;
        diedAt = myTransform.localPosition.z;
        _endTime = Time.time;

        ShakeCamera(myTransform.position-impactPoint);
        disintegrateScript.step = _originalDisintegrateStep;
        disintegrateScript.disintegrate(true, false);

        causeOfDeath = MovePlayer.deadBy.collision;

        if (CrossLevelVariables.instance.mode == CrossLevelVariables.gameMode.arcade) {
            sendGameStats();
            float waitTime = Voices.TheInstance.Play(Voices.VoiceEffect.explodeAndGameOver);
            WaitAndReset(waitTime);
        } else if (CrossLevelVariables.instance.mode == CrossLevelVariables.gameMode.story) {
            if (UpdateScore.TheInstance.shipsLeft > 1) {
                float waitTime = Voices.TheInstance.Play(Voices.VoiceEffect.explode);
                WaitAndRespawn(waitTime);
            } else {
                sendGameStats();
                Voices.TheInstance.Play(Voices.VoiceEffect.explodeAndGameOver);
                levelFailed();
            }
        }
    }

    void fall(MovePlayer.fallDirection direction) {
        _died = true;
        diedAt = myTransform.localPosition.z;
        _endTime = Time.time;
        
        _falling = true;
        _fallDirection = direction;
        fallingSpeed = 1;
        
        disintegrateScript.step = _originalDisintegrateStep*0.33f;
        StartCoroutine(disintegrateWhenReady());

        causeOfDeath = MovePlayer.deadBy.falling;
        
        if (CrossLevelVariables.instance.mode == CrossLevelVariables.gameMode.arcade) {
            sendGameStats();
            float waitTime = Voices.TheInstance.Play(Voices.VoiceEffect.fallAndGameOver);
            WaitAndReset(waitTime);
        } else if (CrossLevelVariables.instance.mode == CrossLevelVariables.gameMode.story) {
            if (UpdateScore.TheInstance.shipsLeft > 1) {
                float waitTime = Voices.TheInstance.Play(Voices.VoiceEffect.fall);
                WaitAndRespawn(waitTime);
            } else {
                sendGameStats();
                Voices.TheInstance.Play(Voices.VoiceEffect.fallAndGameOver);
                levelFailed();
            }
        }
    }

    IEnumerator disintegrateWhenReady() {
        while (powerUpGhostShip.isActiveOrDissolving || powerUpShield.isActiveOrDissolving || powerUpVortex.isActiveOrDissolving) {
            yield return new WaitForSeconds(0.05f);
        }
        disintegrateScript.disintegrate(true, false);
    }

    void animateFalling() {
        switch (_fallDirection) {
        case MovePlayer.fallDirection.forward:
            transform.Rotate(-120 * Time.deltaTime, 0, 0);
            transform.Translate(new Vector3(0, 0.6f, -0.9f) * -fallingSpeed * Time.deltaTime, Space.World);
            break;
        case MovePlayer.fallDirection.left:
            transform.Rotate(0, 120 * Time.deltaTime, 0);
            transform.Translate(new Vector3(1, 1, -0.9f).normalized * -fallingSpeed * Time.deltaTime, Space.World);
            break;
        case MovePlayer.fallDirection.right:
            transform.Rotate(0, -120 * Time.deltaTime, 0);
            transform.Translate(new Vector3(-1, 1, -0.9f).normalized * -fallingSpeed * Time.deltaTime, Space.World);
            break;
        }
        fallingSpeed += 1 * Time.deltaTime;
    }

    void WaitAndRespawn(float waitTime) {
        disableAllPowerups();

        UpdateScore.TheInstance.applyDeathPenalty(GenerateCubes.TheInstance.currentLevelMaxScore);
        UpdateScore.TheInstance.pauseScoring();
        decreaseSpeed();

        if (trail != null) {
            trail.turnOff();
        }
 
        StartCoroutine(doRespawn(waitTime, Row));
    }

    float _originalDisintegrateStep;

    IEnumerator doRespawn(float waitTime, int rowOfDeath) {
        yield return new WaitForSeconds(waitTime);
        _falling = false;

        tmpVector.x = 0;
        tmpVector.y = _originalY;
        tmpVector.z = Mathf.Max(0, rowOfDeath-respawnRows);
        myTransform.localPosition = tmpVector;
        myTransform.localRotation = _originalRotation;

        GenerateCubes.TheInstance.adjustForRespawn(rowOfDeath);

        disintegrateScript.respawn();
        if (steerScript != null) {
            steerScript.GoStraight();
        }
        if (trail != null) {
            trail.setLength(Speed);
        }

        invulnerability.prepareInvulnerability();

        UpdateScore.TheInstance.updateShipsDisplay();

        while (mainCameraTrasform.localPosition.z - myTransform.localPosition.z > startingCameraZ) {
            tmpVector.x = mainCameraTrasform.localPosition.x;
            tmpVector.y = mainCameraTrasform.localPosition.y;
            tmpVector.z = mainCameraTrasform.localPosition.z - Speed/60;
            mainCameraTrasform.localPosition = tmpVector;
            yield return new WaitForSeconds(0.016f);
        }

        UpdateScore.TheInstance.resumeScoring();

        powerUpInvulnerability.Activate();
        _died = false;
    }

    void WaitAndReset(float waitTime) {
        disableAllPowerups();

        if (steerScript != null) {
            steerScript.Stop();
        }
        if (trail != null) {
            trail.turnOff();
        }

        UpdateScore.TheInstance.stopScoring();

        SoundtrackManager.TheInstance.fade(0.1f);

        if (CrossLevelVariables.instance.demoMode && GenerateCubes.TheInstance.endOfDemo) {
            endOfDemoReached();
        } else {
            StartCoroutine(RestartLevel(waitTime));
        }
    }

    IEnumerator RestartLevel(float waitTime) {
        if (UpdateScore.TheInstance.enterName) {
            _dontTriggerFocusEvent = true;
            yield return new WaitForSeconds(Mathf.Min(2, waitTime));
            waitTime -= Mathf.Min(2, waitTime);
            NetworkScores.TheInstance.showEnterName();
            while (!NetworkScores.TheInstance.doneSendingScore) {
                yield return new WaitForSeconds(0.5f);
                waitTime -= 0.5f;
            }
            _dontTriggerFocusEvent = false;
        }
		
		if (waitTime > 0) {
			yield return new WaitForSeconds(waitTime);
		}

        if (NetworkScores.TheInstance.useExternalService && ServicesManager.instance != null) {
            ShowLocalScoresWindow();
        }

        RestartLevelNow();
    }

    public void RestartLevelNow() {
        quickRestart();
    }

    void RepositionFollowingObjects() {
        if (mainCameraTrasform && !_levelEnded) {
            if (firstPerson) {
                tmpVector.x = myTransform.localPosition.x;
                tmpVector.y = myTransform.localPosition.y+1;
                tmpVector.z = myTransform.localPosition.z-1;
                mainCameraTrasform.localPosition = tmpVector;
                mainCameraTrasform.eulerAngles = _camRotationEulerFirstPerson;
            } else {
                tmpVector.x = mainCameraTrasform.localPosition.x;
                tmpVector.y = mainCameraTrasform.localPosition.y;
                tmpVector.z = myTransform.localPosition.z + startingCameraZ;
                mainCameraTrasform.localPosition = tmpVector;
            }
        }

        if (cubeGeneratorTransform.localPosition.z - myTransform.localPosition.z < GenerateCubes.TheInstance.rowsAhead) {
            cubeGeneratorTransform.Translate(Vector3.forward * Speed * TimeManipulation * (_moving ? 1 : 4) * Time.deltaTime);
        }
    }

    public bool isSpeedIncrement (int segment) {
        isIncrement = false;
        if (SpeedIncrementSegments > 0) {
            nextIncrementSegment = SpeedIncrementSegments;
            incrementsSoFar = 0;
            while (nextIncrementSegment < segment) {
                incrementsSoFar++;
                nextIncrementSegment += incrementsSoFar + SpeedIncrementSegments;
            }
            isIncrement = (segment == nextIncrementSegment);
        }
        return isIncrement;
    }

    Vector3 _camRotationEulerFirstPerson = new Vector3(10,0,0);

    float shakeDelay = 0.01f, //0.01f
        shakeInterval = 0.05f; //0.05f
    float shakeAmplitude = 0.1f; //0.1f
    int shakeCount = 2; //2
    Vector3 _shakeCenter;
    float _shakeCurrAmp;

    void ShakeCamera (Vector3 direction) {
        StartCoroutine(doShakeCamera(direction));
    }

    IEnumerator doShakeCamera (Vector3 direction) {
        _shakeCurrAmp = shakeAmplitude;
        tmpVector.x = mainCameraTrasform.localPosition.x;
        tmpVector.y = mainCameraTrasform.localPosition.y;
        tmpVector.z = myTransform.localPosition.z + startingCameraZ;
        _shakeCenter = tmpVector;
        if (shakeDelay > 0) {
            yield return new WaitForSeconds(shakeDelay);
        }

        if (SimpleEffects.instance != null) {
            SimpleEffects.instance.whiteFlash(1, shakeInterval*2, shakeInterval);
        }
        
        for (int i = 0; i < shakeCount; i++) {
            tmpVector = _shakeCenter - direction*_shakeCurrAmp;
            mainCameraTrasform.localPosition = tmpVector;
            yield return new WaitForSeconds(shakeInterval);
            tmpVector = _shakeCenter + direction*_shakeCurrAmp;
            mainCameraTrasform.localPosition = tmpVector;
            yield return new WaitForSeconds(shakeInterval);
            _shakeCurrAmp /= 2;
        }
        
        tmpVector = _shakeCenter;
        mainCameraTrasform.localPosition = tmpVector;
    }

    public void startMoving() {
        _moving = true;
        _startTime = Time.time;
        _numOfFrames = 0;

        UpdateScore.TheInstance.startScoring();
    }

    public bool isMoving {
        get { return _moving; }
    }

    public bool isDead {
        get { return _died; }
    }

    public bool levelEnded {
        get { return _levelEnded; }
    }

    public int Row {
        get {return (int) myTransform.localPosition.z; }
    }

    public int Column {
        get {return (int) myTransform.localPosition.x + 4; }
    }

    void disableIfActive(GameObject NGUIObject) {
        if (NGUIObject != null && NGUIObject.gameObject.activeSelf) {
            NGUITools.SetActive(NGUIObject, false);
        }
    }

    GameObject myShip;
    void quickRestart() {
        StopAllCoroutines();

        disableAllPowerups();

        HideCurrentLevelOverlay();
        disableIfActive(victoryScreen);
        disableIfActive(gameOverScreen); 
        disableIfActive(endOfDemoScreen);

        GameObject oldShip = myShip.gameObject;
        oldShip.transform.parent = null;
        Destroy(oldShip);

        tmpVector.x = 0;
        tmpVector.y = _originalY;
        tmpVector.z = 0;

        myTransform.localPosition = tmpVector;
        myTransform.localRotation = _originalRotation;

        InstantiateShip();

        shield = gameObject.GetComponentInChildren<PlayerShield>();
        ghostShip = gameObject.GetComponentInChildren<PlayerGhostShip>();
        invulnerability = gameObject.GetComponentInChildren<PlayerInvulnerability>();
        laser = gameObject.GetComponentInChildren<FireLaser>();
        cannon = gameObject.GetComponentInChildren<FireCannon>();
        energySphere = gameObject.GetComponentInChildren<PlayerEnergySphere>();
        vortex = gameObject.GetComponentInChildren<playerVortex>();

        disintegrateScript = gameObject.GetComponentInChildren<DisintegrateMaterial>();
        _originalDisintegrateStep = disintegrateScript.step;
        Time.timeScale = 1;

        steerScript = gameObject.GetComponentInChildren<SteerShip>();
        trail = gameObject.GetComponentInChildren<PlayerTrail>();

        victoryTrail = gameObject.GetComponentInChildren<TrailRenderer>();

        causeOfDeath = MovePlayer.deadBy.unknown;

        SetupPowerups();

        Stars = -1;

        MaximumSpeed = _originalMaxSpeed;

        _levelEnded = false;

        RepositionFollowingObjects();

        GenerateCubes.TheInstance.quickRestart();
        GenerateCylinders.TheInstance.quickRestart();
        Voices.TheInstance.quickRestart();
        SoundtrackManager.TheInstance.quickRestart();
        UpdateScore.TheInstance.quickRestart();
        NetworkScores.TheInstance.quickRestart();

        GC.Collect();

        Start();
        IsPaused = false;
        _dontTriggerFocusEvent = false;
    }

    public bool firstPerson;
	
	int nextIncrementSegment;
    int incrementsSoFar;
    bool isIncrement;
	
    int prevCd, cd; 
    float resumeAt;
    IEnumerator ResumeFromPause() {
        if (!_waiting && (!_died || CrossLevelVariables.instance.mode != CrossLevelVariables.gameMode.arcade)) {
            resumeAt = Time.realtimeSinceStartup+3;
            countdownSprite.enabled = true;
            prevCd = -1;
            while (Time.realtimeSinceStartup < resumeAt) {
                cd = (int) Mathf.Ceil(resumeAt - Time.realtimeSinceStartup);
                if (cd != prevCd) {
                    countdownSprite.spriteName = String.Format("{0}a", cd);
                    Voices.TheInstance.PlayCountdown(cd);
                    prevCd = cd;
                }
                yield return null;
            }
            countdownSprite.enabled = false;
        }

        Time.timeScale = 1;
        SoundtrackManager.TheInstance.Unpause();
        if (_previouslySelected != null) {
            UICamera.selectedObject = _previouslySelected;
        }
    }

    void sendGameStats() {
        NetworkScores.TheInstance.sendGameStats(Row, Column);
    }

	float _targetFOV = 60;
    Vector3 _scaleNormal = new Vector3(0.9f, 0.9f, 0.9f);
    Vector3 _scaleShrink = new Vector3(0.6f, 0.6f, 0.6f);

    float _fovNormal = 60;
    float _fovTimeManip = 55;

    float _fovVictory = 70;

    void SetupPowerups() {
        powerUpShield = new PowerUpHandler(powerUpShieldDuration, ShieldCountdownSprite, true, shield, true);
        powerUpGhostShip = new PowerUpHandler(powerUpGhostShipDuration, GhostCountdownSprite, true, ghostShip, true);
        powerUpLaser = new PowerUpHandler(laserChargeTime, LaserCountdownSprite, false, null, true);
        
        _targetFOV = _fovNormal;
        powerUpTimeManipulation = new PowerUpHandler(powerUpTimeManipulationDuration, TimeCountdownSprite, true, null, true);
        powerUpTimeManipulation.Activated += new EventHandler(timeManipulationActivated);
        powerUpTimeManipulation.Deactivated += new EventHandler(timeManipulationDeactivated);

        _targetScale = _scaleNormal;
        powerUpShrink = new PowerUpHandler(shrinkDuration, ShrinkCountdownSprite, true, null, true);
        powerUpShrink.Activated += new EventHandler(shrinkActivated);
        powerUpShrink.Deactivated += new EventHandler(shrinkDeactivated);

        powerUpMachinegun = new PowerUpHandler(machineGunDuration, MachineGunCountdownSprite, true, null, true);
        powerUpMachinegun.Activated += new EventHandler(cannonActivated);
        powerUpMachinegun.Deactivated += new EventHandler(cannonDeactivated);

        powerUpEnergySphere = new PowerUpHandler(energySphereDuration, EnergySphereCountdownSprite, true, energySphere, true);

        powerUpInvulnerability = new PowerUpHandler(invulnerabilityDuration, InvulnerabilityCountdownSprite, true, invulnerability, true);

        powerUpFreeze = new PowerUpHandler(freezeDuration, FreezeCountdownSprite, true, null, true);

        powerUpVortex = new PowerUpHandler(vortexDuration, VortexCountdownSprite, true, vortex, true);
    }

    void timeManipulationActivated (object sender, EventArgs e) {
        TimeManipulation = 0.5f;
        _targetFOV = _fovTimeManip;
        setAudioSpeed();
    }
    void timeManipulationDeactivated (object sender, EventArgs e) {
        TimeManipulation = 1;
        _targetFOV = _fovNormal;
        setAudioSpeed();
    }

    void cannonActivated (object sender, EventArgs e) {
        if (cannon != null) {
            cannon.StartFiring();
        }
    }
    void cannonDeactivated (object sender, EventArgs e) {
        if (cannon != null) {
            cannon.StopFiring();
        }
    }

    void shrinkActivated (object sender, EventArgs e) {
        _targetScale = _scaleShrink;
    }
    void shrinkDeactivated (object sender, EventArgs e) {
        _targetScale = _scaleNormal;
    }

    void breakShield (GameObject obstacle) {
        powerUpShield.Deactivate();
        if (shieldBrokenSound) {
            SoundMixer.TheInstance.playClip(shieldBrokenSound);
        }
    }

    void setAudioSpeed() {
        SoundtrackManager.TheInstance.changePitch(TimeManipulation);
        SoundMixer.TheInstance.changePitch(TimeManipulation);
    }

    void adjustFOV() {
        _tmpDir = ((mainCamera.fieldOfView > _targetFOV) ? -1 : 1);
        mainCamera.fieldOfView += Time.deltaTime * _tmpDir * TimeManipulation * Speed * 5;
        if ((_tmpDir > 0) ? mainCamera.fieldOfView > _targetFOV : mainCamera.fieldOfView < _targetFOV) {
            mainCamera.fieldOfView = _targetFOV;
        }
    }

    public bool autoAdjustFOV {get; set;}

    public void setTargetFOV(float fov) {
        _targetFOV = fov;
    }

    void adjustScale() {
        _tmpDir = ((myTransform.localScale.x > _targetScale.x) ? -1 : 1);
        _tmpVector = myTransform.localScale + Vector3.one*Time.deltaTime*_tmpDir*TimeManipulation*Speed*0.2f;
        if ((_tmpDir > 0) ? _tmpVector.x > _targetScale.x : _tmpVector.x < _targetScale.x) {
            _tmpVector = _targetScale;
        }
        myTransform.localScale = _tmpVector;
    }

    public bool atMaximumSpeed() {
        return (Speed >= MaximumSpeed);
    }

    Vector3 _targetScale;
    int _tmpDir;
    Vector3 _tmpVector;
}
