using UnityEngine;

/// <summary>
/// Two AudioSources sit on this object: a looping one for background music and one for narration.
/// </summary>
public class SoundControl :MonoBehaviour  {
	public AudioClip[] BGM;
	public AudioClip pangbai;
	private AudioSource bgm;
	private AudioSource pb;
	private static SoundControl Instance;
	private static int bgmIndex;
	private static bool isPlay=true;// 控制播放
	public  static SoundControl GetInstance(){
		if (Instance == false) {
			Instance = (SoundControl)FindObjectOfType (typeof(SoundControl));
			
		}
		return Instance;
	}
	void Awake () {
		Instance = this;
		bgm = gameObject.AddComponent<AudioSource> ();
		bgm.loop = true;
		pb=gameObject.AddComponent<AudioSource>();

	}
	/// <summary>
	/// //加载背景音乐
	/// </summary>
	/// <param name="clips">The background clips.</param>
	public void pushBGM( AudioClip[] clips){
		// An empty array is logged as an error, and the current music keeps playing.
		if (clips.Length > 0) {
			BGM=clips;
			bgm.Stop ();
			// Playback restarts at clip 0. bgmIndex is static, so the clip position is shared by
			// every instance.
			bgmIndex = 0;
			bgm.clip =BGM[0];
			bgm.Play ();
			isPlay = true;
		} else {
			Debug.LogError ("push Clip no");
		}
	}
	public void OnDestroy(){
		if (pangbai != null) {
			pangbai.UnloadAudioData ();
		}
		Instance = null;
		pangbai = null;
		if (BGM.Length > 0) {
			foreach (AudioClip clip in BGM) {
			}
		}
		BGM = null;
		bgm = null;
		pb = null;
		
	}
	//加载旁白
	public void pushPB(AudioClip clip){
		if (clip != null) {
			pangbai = clip;
			pb.clip = pangbai;
			isPlay = true;
			pb.Play ();

		}
	}
	public void Update(){

	}
	// 暂停播放音乐
	public void StopSound(){
		if (bgm != null) {
			bgm.Stop ();
		}
		if (pb != null) {
			pb.Stop ();
			
		}
		bgmIndex = 0;
		isPlay = false;
	}
	//播放交互音乐
	public void onChick(string play){
		// play must parse as an integer. "0" stops the music, "1" moves to the next clip and wraps
		// after the last one, and other values do nothing. With 3 clips and bgmIndex at 2, "1" plays
		// clip 0.
		int index = int.Parse (play);
		if (index == 0) {//暂停播放
			bgm.Stop ();

		} else if (index == 1) {//播放
			bgmIndex = bgmIndex + 1;
			if (bgmIndex > BGM.Length - 1) {
				bgmIndex = 0;
			}
			bgm.clip =BGM[bgmIndex];
				bgm.Play ();
		}
	
}
	public void Chick(){
		// Toggles playback. On resuming, the next clip plays, not the one that was stopped.
		isPlay =!isPlay;
		Debug.LogError ( isPlay);

		if (!isPlay) {
			bgm.Stop ();
		} else if(isPlay){
			bgmIndex = bgmIndex + 1;
			if (bgmIndex > BGM.Length - 1) {
				bgmIndex = 0;
			}
			bgm.clip =BGM[bgmIndex];

			bgm.Play ();

		}
	}

}
