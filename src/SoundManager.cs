/*
 * Lets other code look up one of the inspector-assigned clips by name, through a dictionary built
 * once on the first LateUpdate.
 */
using System.Collections.Generic;
using UnityEngine;


public class SoundManager : MonoBehaviour {
	public List<AudioClip> my_sound;//声音
	Dictionary<string,AudioClip> sound;
	private static SoundManager Instance;
	private bool isLoaded;
	private SoundManager(){

	}
	
	// Update is called once per frame
	public void LateUpdate () {
		if (!isLoaded) {
			sound=new Dictionary<string, AudioClip>();
			foreach(AudioClip clip in my_sound){
				// Dictionary.Add throws on a repeated key, so two clips sharing a name stop the
				// build and leave isLoaded false.
				sound.Add(clip.name,clip);
			}
			isLoaded=true;
		}
	}
	public SoundManager GetInstance(){
		if (Instance == null) {
			Instance=(SoundManager)FindObjectOfType(typeof(SoundManager));
		}
		return Instance;
	}
	public AudioClip FindAudio(string name){
		AudioClip clip = null;
		// The result is null until the first LateUpdate has run, or when no clip has that name.
		if (isLoaded && sound.Count > 0) {
			sound.TryGetValue(name,out clip);
		}
		return clip;
	}
}
