/*
 * Loads the saved music or sound-effect volume into the slider at startup and applies it to the
 * target audio sources. SetValue saves each new slider value under the matching key and reapplies
 * it. Only the sfx type also drives the NGUI global sound volume.
 */
using UnityEngine;

public class VolumeSet : MonoBehaviour {
	
	public enum SoundType {music, sfx}
	
	public SoundType type;
	
	public UISlider sliderController;
	public AudioSource[] targets;
		
	
	
	// Use this for initialization
	void Start () {
		float value;
		switch (type) {
			case SoundType.music :
				if (PlayerPrefs.HasKey("musicVolume")) {
					value = PlayerPrefs.GetFloat("musicVolume");
				} else {
					// With no saved value the volume starts at full, 1.0.
					value = 1.0f;
				}
				break;
			case SoundType.sfx :
				if (PlayerPrefs.HasKey("sfxVolume")) {
					value = PlayerPrefs.GetFloat("sfxVolume");
				} else {
					value = 1.0f;
				}
				break;
			default :
				value = 0;
				break;
		}

		sliderController.value = value;
		setVolumes(value);
	}
	
	
	public void SetValue()
	{
		// Reads the slider that raised the current NGUI event, so this is meant to be called from
		// a slider's change callback.
		float value = UISlider.current.value;
		switch (type) {
			case SoundType.music :
				PlayerPrefs.SetFloat("musicVolume", value);
				break;
			case SoundType.sfx :
				PlayerPrefs.SetFloat("sfxVolume", value);
				break;
			}
		
		setVolumes(value); 
	}
	
	void setVolumes(float value)
	{
		foreach (AudioSource a in targets)
		{
			a.volume = value;
		}
		if (type == SoundType.sfx) {
			NGUITools.soundVolume = value;
		}
	}
}
