/*
 * Plays the next of a rotating list of clips on one AudioSource when a JiDan2 asks, and tells that
 * JiDan2 to stop talking once playback ends; while a clip is playing, further requests are turned
 * away.
 */
using UnityEngine;

public class ClickXiaoJiAudio : MonoBehaviour {

    public AudioClip[] xiaoJiAudioClip;//鸡叫的声音
    public AudioSource xiaoJiSource;
    int audioNum;//用于切换声音

    bool audioPlaying;
    JiDan2 jiDan;

    bool isPlayAudio = true;

	// Use this for initialization
	void Start ()
    {
        xiaoJiSource = gameObject.GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update ()
    {
	
        // audioPlaying is set on the first frame playback is seen, so the end is caught on the
        // frame it stops.
        if(xiaoJiSource.isPlaying && audioPlaying == false)
        {
            audioPlaying = true;
        }
        if(audioPlaying && !xiaoJiSource.isPlaying)
        {
            isPlayAudio = true;
            audioPlaying = false;
            jiDan.StopShuoHuaAnim();
        }
	}




    public void QieHuanAudio(JiDan2 jidan)
    {
        if (isPlayAudio)
        {
            isPlayAudio = false;

            jiDan = jidan;
            jiDan.isAnim = false;
            if (xiaoJiAudioClip.Length > 0)
            {
                // Incremented before use: with three clips the calls play indexes 1, 2, 0, 1 and
                // so on.
                if (audioNum == xiaoJiAudioClip.Length - 1)
                {
                    audioNum = -1;
                }
                audioNum++;
                xiaoJiSource.clip = xiaoJiAudioClip[audioNum];
                xiaoJiSource.Play();
            }
            else
                Debug.LogError("缺少小鸡的声音");
        }
        else
        {
            // Busy, so the caller is returned to idle at once.
            jidan.StopShuoHuaAnim();
        }
    }
}
