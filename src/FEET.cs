/*
 * Plays one randomly chosen clip from sounds on a collision, unless myAudioSource is still
 * playing.
 */
using UnityEngine;

public class FEET : MonoBehaviour {

	public AudioSource myAudioSource;
    public AudioClip[] sounds;
	
	void Start () {

	}
	


	void OnCollisionEnter (Collision collision) {
		if (!myAudioSource.isPlaying){
            myAudioSource.clip = sounds[Random.Range(0, sounds.Length)];
			myAudioSource.Play();
		}
	}
}
