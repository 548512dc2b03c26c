/*
 * Plays the voice clip through SoundMixer when a player-layer collider enters this trigger.
 */
using UnityEngine;

public class playVoice : MonoBehaviour {
	public AudioClip voice;

	void OnTriggerEnter(Collider other){

		int otherLayer = other.gameObject.layer;
		if (otherLayer == (int)Layers.Player) {
			SoundMixer.TheInstance.playClip(voice);
			
		} 
	}
}
