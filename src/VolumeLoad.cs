using UnityEngine;

public class VolumeLoad : MonoBehaviour {
	public enum SoundType {
		music,
		sfx
	};
	
	public SoundType target;

	void Awake () {
		// Does nothing if no AudioSource is attached.
		if (this.audio != null) {
			switch(target)
			{
			case SoundType.music:
				// An unsaved key reads full volume, as the settings slider starts.
				this.audio.volume = PlayerPrefs.GetFloat ("musicVolume", 1f);
				this.audio.Play ();
				break;
			case SoundType.sfx:
				this.audio.volume = PlayerPrefs.GetFloat ("sfxVolume", 1f);
				// Also applies the effects volume to NGUI sounds.
				NGUITools.soundVolume = this.audio.volume;
				break;
			default:
				break;
			}
		}
	}
}
