using UnityEngine;

/// <summary>
/// Plays a death ray's fire sound once for rays that fire on the same row together.
/// </summary>
public class DeathRayAudioManager : MonoBehaviour
{
	public static DeathRayAudioManager TheInstance;

	private AudioSource myAudio;
	private int _lastRow = -1;
	private float _playingUntil;

	void Awake()
	{
		TheInstance = this;
		myAudio = audio;
	}

	public bool alreadyPlayingFire(int row)
	{
		return row == _lastRow && Time.time < _playingUntil;
	}

	public void playFire(AudioClip clip, int row)
	{
		myAudio.PlayOneShot(clip);
		_lastRow = row;
		_playingUntil = Time.time + clip.length;
	}

	public void quickRestart()
	{
		myAudio.Stop();
		_lastRow = -1;
		_playingUntil = 0;
	}
}
