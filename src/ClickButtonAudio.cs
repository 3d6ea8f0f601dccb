using UnityEngine;


public class ClickButtonAudio : MonoBehaviour {


    public AudioClip[] audioClipArry;  //audio 的数组
    public AudioSource backGroundAudio;
    public GameObject qieHuan;
    public GameObject guanBi;


    /// <summary>
    /// Index of the clip last chosen by ClickAudio; it stays at 0 after myStart, so the first
    /// ClickAudio plays the second clip.
    /// </summary>
    private int audioNum;
    bool isStart = true;



    void Start()
    {


    }
    void Update()
    {
        // isStart makes myStart run on the first frame after each enable, since OnDisable sets it
        // back to true.
        if (isStart)
        {
            myStart();
            isStart = false;

        }
    }

    public void myStart()
    {
        qieHuan.SetActive(true);
        guanBi.SetActive(false);
        if (audioClipArry.Length > 0)
        {
            backGroundAudio.clip = audioClipArry[0];
            backGroundAudio.Play();
        }
        else
        {
            Debug.LogError("缺少背景音乐");
        }
    }

    public void ClickAudio()
    {
        if (audioClipArry.Length > 0)
        {
            // Wraps at the last index: with 3 clips, 2 becomes -1 and then 0, and with 1 clip clip
            // 0 replays.
            if (audioNum == audioClipArry.Length - 1)
            {
                audioNum = -1;
                Debug.Log(audioNum);
            }
            audioNum++;

            Debug.Log(audioNum);
            Debug.Log("Length" + audioClipArry.Length);
            backGroundAudio.clip = audioClipArry[audioNum];
            backGroundAudio.Play();
        }
        else
        {
            Debug.LogError("缺少背景音乐");
        }

    }

    public void StopAudio()
    {
        backGroundAudio.Stop();
    }

    public void QieHuanButton()
    {
        // Stops the music and swaps which object is active; GuanBiButton swaps them back and moves
        // to the next clip.
        backGroundAudio.Stop();
        qieHuan.SetActive(false);
        guanBi.SetActive(true);

    }
    public void GuanBiButton()
    {
        qieHuan.SetActive(true);
        guanBi.SetActive(false);

        ClickAudio();
    }
    void OnDisable()
    {
        // myStart restarts clip 0 on re-enable but leaves audioNum as it was.
        isStart = true;

    }

}
