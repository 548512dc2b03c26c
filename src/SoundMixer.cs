/*
 * Global audio helper that plays clips and changes pitch through this object's AudioSource,
 * reached through the TheInstance field.
 */
using UnityEngine;

public class SoundMixer : MonoBehaviour {
	public static SoundMixer TheInstance;
	
	private AudioSource mySource;
	
	void Awake () {
		// The last instance to run Awake replaces any earlier one.
		TheInstance = this;
		mySource = audio;
	}
	
	void Start () {
		
	}

	public void changePitch(float newPitch) {
		// Changes the pitch for every sound on this source, including one-shots that are already
		// playing.
		mySource.pitch = newPitch;	
	}
	
	public void playClip(AudioClip clip) {
		mySource.PlayOneShot(clip);
	}
}
