using System.Collections.Generic;
using UnityEngine;


public class SoundManager : MonoBehaviour {
	public List<AudioClip> my_sound;//声音
	Dictionary<string,AudioClip> sound;
	private static SoundManager Instance;
	private bool k;
	private SoundManager(){

	}
	
	// Update is called once per frame
	public void LateUpdate () {
		// The lookup is built once, on the first LateUpdate. Clip names must be unique, because
		// Dictionary.Add throws on a duplicate key.
		if (!k) {
			sound=new Dictionary<string, AudioClip>();
			foreach(AudioClip fo in my_sound){
				sound.Add(fo.name,fo);
			}
			k=true;
		}
	}
	public SoundManager GetInstance(){
		if (Instance == null) {
			Instance=(SoundManager)FindObjectOfType(typeof(SoundManager));
		}
		return Instance;
	}
	public AudioClip FindAudio(string name){
		AudioClip fo = null;
		// Returns null before that first LateUpdate, when no clips are loaded, or when the name is
		// not found.
		if (k && sound.Count > 0) {
			sound.TryGetValue(name,out fo);
		}
		return fo;
	}
}
