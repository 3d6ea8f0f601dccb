/*
 * Plays clips from a serialized array through the AudioSource of a child named audio.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	[SerializeField]
	AudioClip[] audio;
	AudioSource blackAudio;
	AudioSource childAudio;
	// Use this for initialization
	void Start () {
		blackAudio = transform.GetComponent<AudioSource> ();
		childAudio = transform.FindChild ("audio").GetComponent<AudioSource>();
		// Clips 1 to 3 go to the child source, so the array needs at least four entries.
		blackAudio.clip = audio [0];
	}
	
	public void AudioProp(){
		childAudio.clip = audio [3];
		childAudio.Play ();
	}

	public void AudioProp2(){
		childAudio.clip = audio [2];
		childAudio.Play ();
	}

	public void AudioPropOver(){
		childAudio.clip = audio [1];
		childAudio.Play ();
	}
}
