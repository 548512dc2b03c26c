/*
 * Speeds up the player once when the player layer enters this trigger, optionally playing a boost
 * sound and dissolving through a FadeInCheckpoint on the same object.
 */
using UnityEngine;

public class SpeedUpTrigger : MonoBehaviour {
	public AudioClip boostSoundClip;

	private FadeInCheckpoint fadeScript;

	void Awake(){
		fadeScript = gameObject.GetComponent<FadeInCheckpoint>();
	}

	void Start () {
		// Clearing the flag in OnEnable as well lets a disabled and re-enabled trigger fire again.
		_used = false;
	}
	
	void OnTriggerEnter(Collider other) {
		if(!_used){
			int otherLayer = other.gameObject.layer;
			if(otherLayer == (int)Layers.Player){
				MovePlayer.TheInstance.increaseSpeed();
				if(boostSoundClip){
					SoundMixer.TheInstance.playClip(boostSoundClip);
				}
				if(fadeScript){
					fadeScript.dissolve();
				}
				_used = true;
			}
		}
	}

	void OnEnable(){
		_used = false;
	}

	private bool _used;
}
