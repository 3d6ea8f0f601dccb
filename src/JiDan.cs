/*
 * Once the "dan0" clip passes 15% it plays the "xiaoji" clip loaded from Resources, once, and at
 * 90% it destroys its own object; disabling it destroys it too.
 */
using UnityEngine;

public class JiDan : MonoBehaviour {

    Animation anim;
    AudioSource audSour;
    public AudioClip clip;
    bool isAudio = true;

	// Use this for initialization
	void Start () {
        anim = transform.GetComponent<Animation>();
        audSour = transform.GetComponent<AudioSource>();
        clip = Resources.Load("xiaoji") as AudioClip;
        audSour.clip = clip;
	}
	
	// Update is called once per frame
	void Update () {

        if (anim.IsPlaying("dan0") && isAudio && anim["dan0"].normalizedTime >= 0.15)
        {
            audSour.Play();
            isAudio = false;
        }
        if (anim.IsPlaying("dan0") && anim["dan0"].normalizedTime >= 0.9)
        {
                Destroy(gameObject);
        }
	}


    void OnDisable()
    {
        Destroy(gameObject);
    }
}
