/*
 * Plays the background music through this object's AudioSource. It either loops one song from a
 * rotating entry point or runs a playlist coroutine that plays an intro and then songs from the
 * current difficulty settings. Play, fade and quickRestart each stop running coroutines first, so
 * only one playlist or fade drives the source at a time.
 */
using UnityEngine;
using System.Collections;

public class SoundtrackManager : MonoBehaviour {
	public static SoundtrackManager TheInstance;
	private AudioClip waitingSong;

	void Awake () {
		myAudio = audio;
		// The clip assigned to the source before Awake is kept as the waiting song that
		// quickRestart returns to.
		waitingSong = myAudio.clip;
		TheInstance = this;
		myAudio.volume = PlayerPrefs.GetFloat("musicVolume", 1f);
		myAudio.Play ();
	}

	public void Stop(){
		myAudio.loop = false;
		myAudio.Stop ();
	}

	public void Play() {
		StopAllCoroutines ();
		myAudio.volume = PlayerPrefs.GetFloat("musicVolume", 1f);
		// The looping path needs no intro and exactly one song; any other mix goes through the
		// playlist coroutine.
		if(DifficultyManager.TheInstance.currentDifficultySettings.introSong == null && DifficultyManager.TheInstance.currentDifficultySettings.songs.Length == 1){
			PlayFromLastSegment();
		}else{
			StartCoroutine(playWithIntro());		
		}  
	}

	public void changePitch(float newPitch){
		myAudio.pitch = newPitch;
	}

	public void fade(float time){
		StopAllCoroutines ();
		StartCoroutine(fadeOut (time));
	}

	private IEnumerator fadeOut(float time){
		// Each step lowers the volume by 0.1 and waits a tenth of time, so from volume 1 with time
		// 2 it takes about nine steps of 0.2 seconds.
		while (myAudio.volume > 0.1f) {
			myAudio.volume -= 0.1f;
			yield return new WaitForSeconds(time / 10);
		}
		myAudio.Stop ();
		myAudio.volume = PlayerPrefs.GetFloat("musicVolume", 1f);
	}

	public bool isPlaying {
		get { return myAudio.isPlaying; }
	}

	private IEnumerator playWithIntro() {
		_song = DifficultyManager.TheInstance.currentDifficultySettings.introSong;
		if(_song==null){
			_song = DifficultyManager.TheInstance.currentDifficultySettings.getSong();
		}
	
		while(true){
			if(_song==null){
				break;
			}
			myAudio.clip = _song;
			myAudio.Play();
			// The next song is fetched only after the current clip's length has passed; a null
			// from getSong ends the playlist.
			yield return new WaitForSeconds(_song.length);
			_song = DifficultyManager.TheInstance.currentDifficultySettings.getSong();
		}
	}

	public void PlayFromLastSegment () {
		_song = DifficultyManager.TheInstance.currentDifficultySettings.songs[0];
		myAudio.loop = true;
		myAudio.clip = _song;
		myAudio.Play();
		if (DifficultyManager.TheInstance.currentDifficultySettings.songEntryPoints.Length > 0) {
			// Example: with three entry points and lastSongEntryPoint 2, playback starts at entry
			// 2 and the counter wraps to 0 for the next call.
			myAudio.time = DifficultyManager.TheInstance.currentDifficultySettings.songEntryPoints [CrossLevelVariables.instance.lastSongEntryPoint % DifficultyManager.TheInstance.currentDifficultySettings.songEntryPoints.Length];
			CrossLevelVariables.instance.lastSongEntryPoint = (CrossLevelVariables.instance.lastSongEntryPoint + 1) % DifficultyManager.TheInstance.currentDifficultySettings.songEntryPoints.Length;
		}
	}
		
	public void Pause () {
		myAudio.Pause ();
	}

	public void Unpause () {
		if(!myAudio.isPlaying)myAudio.Play();
	}

	/// <summary>
	/// Cancels any playlist or fade coroutine before looping the waiting song, otherwise a pending
	/// coroutine would swap the clip back; the stored volume a cut fade would restore is set here.
	/// </summary>
	public void quickRestart(){
		StopAllCoroutines ();
		myAudio.volume = PlayerPrefs.GetFloat("musicVolume", 1f);
		myAudio.clip = waitingSong;
		myAudio.loop = true;
		myAudio.Play ();
	}

	private AudioClip _song;
	private AudioSource myAudio;
}
