/*
 * Plays the first clip whose name matches, once, at the given volume, and an unknown name plays
 * nothing. Awake must run before PlayingSound.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	
	public AudioClip[] clips;
	private AudioSource source;
	
	public static SoundManager instance;
	
	void Awake(){
		instance = this;
		source = GetComponent<AudioSource>();
	}
	
	public void PlayingSound(string name, float volume){
		foreach(AudioClip clip in clips){
			if(clip.name == name){
				source.PlayOneShot(clip, volume);
				return;
			}
		}
	}
}
