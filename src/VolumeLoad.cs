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
				// An unsaved key reads 0, which mutes the source.
				this.audio.volume = PlayerPrefs.GetFloat ("musicVolume");
				this.audio.Play ();
				break;
			case SoundType.sfx:
				this.audio.volume = PlayerPrefs.GetFloat ("sfxVolume");
				// Also applies the effects volume to NGUI sounds.
				NGUITools.soundVolume = this.audio.volume;
				break;
			default:
				break;
			}
		}
	}
}
