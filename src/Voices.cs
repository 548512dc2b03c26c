/*
 * Central voice player: Awake registers it as the shared instance and loads its clips from
 * Resources by name, and OnDestroy unloads them. Play and PlayPowerUp pick a clip by enum and play
 * it as a one-shot on the attached audio source, Play returning the clip length so callers can
 * wait; PlayCountdown does the same by index. Update holds back the soundtrack until the begin
 * clip's length has passed outside attract mode and plays any clip queued by a delayed second
 * sound. quickRestart cancels pending delays and resets that timing.
 */
using UnityEngine;
using System.Collections;

public class Voices : MonoBehaviour
{
    public string explosionResource;
    private AudioClip explosion;

    public string beginResource;
    private AudioClip begin;

    public string gameOverResource;
    private AudioClip gameOver;

    public string fallingResource;
    private AudioClip falling;

    public string fasterResource;
    private AudioClip faster;

    public string levelCompletedResources;
    private AudioClip levelCompleted;

    public string[] countdownResources;
    private AudioClip[] countdown;

	public string powerUpHitResource;
	private AudioClip PU_hitSound;

    public string powerUpMissResource;
	private AudioClip PU_missedSound;

    public string scoreMultiplierResource;
	private AudioClip PU_scoreMultiplier;

    public string ghostShipResource;
	private AudioClip PU_ghostShip;

    public string laserResource;
	private AudioClip PU_laser;

    public string shieldResource;
	private AudioClip PU_shield;

    public string slowMotionResource;
	private AudioClip PU_slowMotion;

    public string lowerObstaclesResource;
	private AudioClip PU_lowerObstacles;

    public string fillHolesResource;
	private AudioClip PU_fillHoles;

    public string machineGunResource;
	private AudioClip PU_machineGun;

    public string shrinkResource;
	private AudioClip PU_shrink;

    public string energySphereResource;
	private AudioClip PU_energySphere;

    public string vortexResource;
	private AudioClip PU_vortex;

    public string freezeResource;
	private AudioClip PU_freeze;
	
	private AudioSource myAudio;

	/// <summary>
	/// Assigned in Awake; the last Voices to wake is the one kept.
	/// </summary>
	public static Voices TheInstance;
	
	public enum VoiceEffect {
		begin,
		explode,
		gameOver,
		explodeAndGameOver,
		fall,
		fallAndGameOver,
		faster,
		levelCompleted,
		powerUpHit,
		powerUpMiss
	}
	
	private bool _soundtrackStarted;
	
	/// <summary>
	/// One counter shared by the load and unload loops.
	/// </summary>
	private int iter;
	private float _startTime;
	/// <summary>
	/// Filled by waitAndPlay and emptied by Update once played; it holds one clip, so a later queue
	/// replaces an earlier one.
	/// </summary>
	private AudioClip _soundToPlay;
	private string _messageToShow;

	void Awake()
	{
		this.myAudio = this.audio;
		Voices.TheInstance = this;
		this.loadResources();
	}
	
	void Start()
	{
		// The soundtrack waits for the length of the begin clip, measured from now, so a quick
		// restart waits again.
		this._startTime = Time.time;
		this._soundToPlay = null;
		this._soundtrackStarted = false;
	}
	
	void loadResources()
	{
        this.explosion = loadAudioClip(this.explosionResource);

        this.begin = loadAudioClip(this.beginResource);

        this.gameOver = loadAudioClip(this.gameOverResource);

        this.falling = loadAudioClip(this.fallingResource);

        this.faster = loadAudioClip(this.fasterResource);

        this.levelCompleted = loadAudioClip(this.levelCompletedResources);

        // With no countdown names, countdown stays null; PlayCountdown then returns 0.
        if (this.countdownResources.Length > 0)
        {
            this.countdown = new AudioClip[this.countdownResources.Length];
            for (iter = 0; iter < countdownResources.Length; iter++)
            {
                // Each name is loaded as given; the as cast yields null where the asset is not an
                // AudioClip.
                this.countdown[iter] = Resources.Load(this.countdownResources[iter]) as AudioClip;
            }
        }

        this.PU_hitSound = loadAudioClip(this.powerUpHitResource);
		
        this.PU_missedSound = loadAudioClip(this.powerUpMissResource);

        this.PU_scoreMultiplier = loadAudioClip(this.scoreMultiplierResource);
		
        this.PU_ghostShip = loadAudioClip(this.ghostShipResource);
		
        this.PU_laser = loadAudioClip(this.laserResource);

        this.PU_shield = loadAudioClip(this.shieldResource);
        this.PU_slowMotion = loadAudioClip(this.slowMotionResource);

        this.PU_lowerObstacles = loadAudioClip(this.lowerObstaclesResource);

        this.PU_fillHoles = loadAudioClip(this.fillHolesResource);

        this.PU_machineGun = loadAudioClip(this.machineGunResource);

        this.PU_shrink = loadAudioClip(this.shrinkResource);

        this.PU_energySphere = loadAudioClip(this.energySphereResource);

        this.PU_vortex = loadAudioClip(this.vortexResource);

        this.PU_freeze = loadAudioClip(this.freezeResource);
	}

    /// <summary>
    /// Null or empty names give a null clip, which the optional power-up clips are checked against
    /// before playing.
    /// </summary>
    AudioClip loadAudioClip(string res)
    {
        if (!string.IsNullOrEmpty(res))
        {
            return Resources.Load(res) as AudioClip;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Null-checked since optional clips may never have loaded.
    /// </summary>
    void unloadAudioClip(AudioClip target)
    {
        if (target != null)
        {
            Resources.UnloadAsset(target);
        }
    }

	void unloadResources()
	{
        unloadAudioClip(this.explosion);

        unloadAudioClip(this.begin);

        unloadAudioClip(this.gameOver);

        unloadAudioClip(this.falling);

        unloadAudioClip(this.faster);

        unloadAudioClip(this.levelCompleted);

        // Bounded by the names array, the same length the clip array was built with.
        for (iter = 0; iter < countdownResources.Length; iter++)
        {
            if (this.countdown[iter] != null) Resources.UnloadAsset(this.countdown[iter]);
        }

        unloadAudioClip(this.PU_hitSound);

        unloadAudioClip(this.PU_missedSound);

        unloadAudioClip(this.PU_scoreMultiplier);

        unloadAudioClip(this.PU_ghostShip);

        unloadAudioClip(this.PU_laser);

        unloadAudioClip(this.PU_shield);
        unloadAudioClip(this.PU_slowMotion);

        unloadAudioClip(this.PU_lowerObstacles);

        unloadAudioClip(this.PU_fillHoles);

        unloadAudioClip(this.PU_machineGun);

        unloadAudioClip(this.PU_shrink);

        unloadAudioClip(this.PU_energySphere);

        unloadAudioClip(this.PU_vortex);

        unloadAudioClip(this.PU_freeze);
	}
	
	void Update()
	{
		if (MovePlayer.TheInstance.AttractMode)
		{
			// While attract mode is on, the start time keeps moving to now, so the soundtrack
			// delay counts from when play begins.
			this._startTime = Time.time;
		}
		else 
		{
			// E.g. a 2.5 s begin clip with play starting at 10 s starts the soundtrack on the
			// first frame after 12.5 s, once per Start.
			if (!this._soundtrackStarted && Time.time > (this.begin.length+this._startTime) ) 
			{
				SoundtrackManager.TheInstance.Play();
				this._soundtrackStarted = true;
			}
			// Unity objects convert to bool, so this is a null test; queued clips play only
			// outside attract mode.
			if (this._soundToPlay) {
				this.myAudio.PlayOneShot(this._soundToPlay);
				this._soundToPlay = null;
			}			
		}
	}
	
	public float Play(VoiceEffect effect)
	{
		// Most cases expect their clip to be loaded; only the power-up hit and miss cases check
		// for null and return 0 then.
		switch (effect)
		{
		case VoiceEffect.begin:
            this.myAudio.PlayOneShot(this.begin);
			return this.begin.length;
		case VoiceEffect.gameOver:
			this.myAudio.PlayOneShot(this.gameOver);
			return this.gameOver.length;
		case VoiceEffect.explode:
			this.myAudio.PlayOneShot(this.explosion);
			return this.explosion.length;
		case VoiceEffect.fall:
			this.myAudio.PlayOneShot(this.falling);
			return this.falling.length;
		case VoiceEffect.explodeAndGameOver:
			// Explosion plays now and game over is queued after 0.1 s; clips of 1.2 s and 2.0 s
			// give 2.0 + 0.1 = 2.1.
			this.playTwoClips(this.explosion, this.gameOver, 0.1f);
			return Mathf.Max(this.explosion.length, this.gameOver.length)+0.1f;
		case VoiceEffect.fallAndGameOver:
			// A zero delay still goes through the coroutine and Update, so game over starts at
			// least a frame after the fall clip.
			this.playTwoClips(this.falling, this.gameOver, 0.0f);
			return Mathf.Max (this.falling.length, this.gameOver.length);
		case VoiceEffect.faster:
			this.myAudio.PlayOneShot(this.faster);
			return this.faster.length;
		case VoiceEffect.levelCompleted:
			this.myAudio.PlayOneShot(this.levelCompleted);
			return this.levelCompleted.length;
		case VoiceEffect.powerUpHit:
			if (this.PU_hitSound != null) 
			{
				this.myAudio.PlayOneShot(this.PU_hitSound);
				return this.PU_hitSound.length;
			}
			return 0;
		case VoiceEffect.powerUpMiss:
			if (this.PU_missedSound != null) 
			{
				this.myAudio.PlayOneShot(this.PU_missedSound);
				return this.PU_missedSound.length;
			}
			return 0;
		} // SWITCH
		// Reached only for enum values with no case.
		return 0;
	}
	
	public void PlayPowerUp(PowerUpTrigger.powerUpType powerUp)
	{
		switch (powerUp)
		{
		case PowerUpTrigger.powerUpType.ghostShip:
			if (this.PU_ghostShip != null) this.myAudio.PlayOneShot(this.PU_ghostShip);
			break;
		case PowerUpTrigger.powerUpType.laser:
			if (this.PU_laser != null) this.myAudio.PlayOneShot(this.PU_laser);
			break;
        case PowerUpTrigger.powerUpType.lowerObstacles:
            if (this.PU_lowerObstacles != null) this.myAudio.PlayOneShot(this.PU_lowerObstacles);
			break;
		case PowerUpTrigger.powerUpType.scoreMultiplier:
			if (this.PU_scoreMultiplier != null) this.myAudio.PlayOneShot(this.PU_scoreMultiplier);
			break;
		case PowerUpTrigger.powerUpType.shield:
			if (this.PU_shield != null) this.myAudio.PlayOneShot(this.PU_shield);
			break;
		case PowerUpTrigger.powerUpType.slowMotion:
			if (this.PU_slowMotion != null) this.myAudio.PlayOneShot(this.PU_slowMotion);
            break;
        case PowerUpTrigger.powerUpType.fillHoles:
            if (this.PU_fillHoles != null) this.myAudio.PlayOneShot(this.PU_fillHoles);
            break;
        case PowerUpTrigger.powerUpType.machineGun:
            if (this.PU_machineGun != null) this.myAudio.PlayOneShot(this.PU_machineGun);
            break;
        case PowerUpTrigger.powerUpType.shrink:
            if (this.PU_shrink != null) this.myAudio.PlayOneShot(this.PU_shrink);
            break;
        case PowerUpTrigger.powerUpType.energySphere:
            if (this.PU_energySphere != null) this.myAudio.PlayOneShot(this.PU_energySphere);
            break;
        case PowerUpTrigger.powerUpType.vortex:
            if (this.PU_vortex != null) this.myAudio.PlayOneShot(this.PU_vortex);
            break;
        case PowerUpTrigger.powerUpType.freeze:
            if (this.PU_freeze != null) this.myAudio.PlayOneShot(this.PU_freeze);
            break;
        } // SWITCH
	}
	
	public float PlayCountdown(int number)
	{
		// Plays nothing and returns 0 when the number is past the end or its clip is missing; with
		// three clips, number 3 gives 0.
		if (this.countdown != null && this.countdown.Length > number && this.countdown[number] != null)
		{
			this.myAudio.PlayOneShot(this.countdown[number]);
			return countdown[number].length;
		}
		return 0;
	}		
	
	public void PlayClip(AudioClip clip)
	{
		this.myAudio.PlayOneShot(clip);
	}
	
	
	/// <summary>
	/// This overload waits for the first clip's full length before queueing the second.
	/// </summary>
	private void playTwoClips(AudioClip clip1, AudioClip clip2)
	{
		this.myAudio.PlayOneShot(clip1);
		StartCoroutine(this.waitAndPlay(clip1.length,clip2));
	}	
		
	private void playTwoClips(AudioClip clip1, AudioClip clip2, float delay)
	{
		this.myAudio.PlayOneShot(clip1);
		StartCoroutine(this.waitAndPlay(delay,clip2));
	}

	IEnumerator waitAndPlay(float seconds, AudioClip effect)
	{
		yield return new WaitForSeconds(seconds);
		// The clip is not played here but handed to Update, which plays it on a later frame
		// outside attract mode.
		this._soundToPlay = effect;
	}
	
	public void changePitch(float newPitch)
	{
		// Pitch applies to everything on this source, including clips already playing.
		this.myAudio.pitch = newPitch;
	}
	
	public void quickRestart()
	{
		// Cancels any pending waitAndPlay before Start resets the timing and the queue.
		StopAllCoroutines();
		// Calling Start again reruns its resets; the clips loaded in Awake stay loaded.
		this.Start();
	}	
	
	void OnDestroy()
	{
        this.unloadResources();
	}
}
