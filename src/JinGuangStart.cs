/*
 * Plays a timed intro sequence: on the first frame after enabling, it hides the animals and
 * effects, starts a sound and spawns an effect, then coroutines reveal objects and switch audio
 * clips after fixed delays. Update runs myStart once through IsStart, and OnDisable sets the flag
 * back so the sequence replays on the next enable. _myWait staggers the first reveals, then
 * launches five timed coroutines together, so their delays count from that launch and not from the
 * start. The three AudioSources are shared, so a later coroutine that sets a clip on the same
 * source cuts off what it was playing.
 */
using UnityEngine;
using System.Collections;

public class JinGuangStart : MonoBehaviour
{
    private Vector3 v3 = new Vector3(1, 1, 1);
    public GameObject Ji_GongJi;
    public GameObject Ji_MuJi;
    public GameObject Ji_XiaoJi;
    public GameObject Ji_Dan;

    public GameObject effect;
    public GameObject M2017;
    public GameObject effectMuJi;
    public GameObject effectGongJi;
    public GameObject GongJiEffectPoint;
    public GameObject MujiEffectPoint;
    GameObject effMuJi;
    public AudioClip audioClip;
    public AudioClip audioClipMuJi;
    public AudioClip audioClipXiaoJi;
    public AudioClip audioClipDuiLian;
    public AudioClip audioClipDan;
    public AudioClip audioClipYouPiao;
    public AudioSource audioSoure;
    public AudioSource audioSoureMuJi;
    public AudioSource audioSoureXiaoJi;

    public float waitGongJiJiaoTime = 7.02f;
    public float waitTimeMuJi = 8.18f;
    public float waitTimeXiaoJi = 16.02f;
    public float waitTimeDuiLian = 17.25f;
    public float waitTimeDan = 18.0f;
    public float waitMuJiEffct = 18.0f;

    public float panduanNum = 0.01f;
    bool panduan = true;
    bool IsStart = true;
    private float scale = 0.01f;
    public float time = 3.0f;

    void Update()
    {

        if (IsStart)
        {
            myStart();
        }
    }
    /// <summary>
    /// 页面展示
    /// </summary>
    void myStart()
    {

        // GameObject.Find returns only an active object with this name, and the spawned effect is
        // parented to it, so a missing root makes the parenting below throw.
        GameObject root = GameObject.Find("SijiChuChang");  //获得根节点        
        // Clearing these clips means a replay does not begin with sounds from the previous run
        // still assigned before their coroutines set them again.
        audioSoureXiaoJi.clip = null;
        audioSoureMuJi.clip = null;
        //播放音频
        audioSoure.clip = audioClipYouPiao;
        audioSoure.Play();

        effMuJi = Instantiate(effectGongJi, GongJiEffectPoint.transform.position, Quaternion.identity) as GameObject;
        effMuJi.transform.parent = root.transform; //初始化子物体        
        effMuJi.SetActive(true);

        effect.SetActive(false);
        effectMuJi.SetActive(false);
        M2017.SetActive(false);
        Ji_Dan.SetActive(false);
        Ji_GongJi.SetActive(false);
        Ji_MuJi.SetActive(false);
        Ji_XiaoJi.SetActive(false);

        StartCoroutine(_myWait());

        IsStart = false;
    }
    void OnDisable()
    {
        IsStart = true;


    }
    IEnumerator _myWait()
    {
        yield return new WaitForSeconds(1.5f);

        Ji_GongJi.SetActive(true);
        // With the defaults, Ji_MuJi and Ji_XiaoJi appear 1.5 + 3 = 4.5 seconds after the start,
        // and the coroutines below are launched at that same moment.
        yield return new WaitForSeconds(time);
        Ji_MuJi.SetActive(true);
        Ji_XiaoJi.SetActive(true);

        // Each delay counts from this launch: with the defaults, the main source switches to
        // audioClip at 4.5 + 7.02 = 11.52 s and to audioClipDuiLian at 4.5 + 17.25 = 21.75 s after
        // the start, and each switch cuts off the clip before it.
        StartCoroutine(MyWait(waitGongJiJiaoTime));
        StartCoroutine(MyWaitMuJi());
        StartCoroutine(MyWaitXiaoJi());
        StartCoroutine(MyWaitDuiLian());
        StartCoroutine(MyWaitEffectMuJi());
    }



    IEnumerator MyWait(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);


        audioSoure.clip = audioClip;
        audioSoure.Play();

    }
    IEnumerator MyWaitMuJi()
    {
        yield return new WaitForSeconds(waitTimeMuJi);

        effect.SetActive(true);

        audioSoureMuJi.clip = audioClipMuJi;
        audioSoureMuJi.Play();
    }
    IEnumerator MyWaitXiaoJi()
    {
        yield return new WaitForSeconds(waitTimeXiaoJi);

        M2017.SetActive(true);

        audioSoureXiaoJi.clip = audioClipXiaoJi;
        audioSoureXiaoJi.Play();
        // Replays the clip every 3 seconds for as long as the coroutine runs; calling Play on a
        // source that is already playing restarts the clip from the beginning.
        while (true)
        {
            yield return new WaitForSeconds(3.0f);

            audioSoureXiaoJi.Play();
        }

    }
    IEnumerator MyWaitDuiLian()
    {
        yield return new WaitForSeconds(waitTimeDuiLian);


        audioSoure.clip = audioClipDuiLian;
        audioSoure.Play();

    }
    IEnumerator MyWaitDan()
    {
        yield return new WaitForSeconds(waitTimeDan);


        audioSoureMuJi.clip = audioClipDan;
        audioSoureMuJi.Play();

    }
    IEnumerator MyWaitEffectMuJi()
    {
        yield return new WaitForSeconds(waitMuJiEffct);
        GameObject root = GameObject.Find("SijiChuChang");  //获得根节点       
        effMuJi = Instantiate(effectMuJi, MujiEffectPoint.transform.position, Quaternion.identity) as GameObject;
        effMuJi.transform.parent = root.transform; //初始化子物体        
        effMuJi.SetActive(true);
        //播放音频
        GameObject audioYouPiaoObj = new GameObject();
        AudioSource audioYouPiao = audioYouPiaoObj.AddComponent<AudioSource>();
        audioYouPiao.clip = audioClipYouPiao;
        audioYouPiao.Play();
        Destroy(audioYouPiaoObj, audioClipYouPiao.length);

    }
}
