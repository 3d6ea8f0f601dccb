/*
 * On enable, optionally uses this object's AudioSource, then after waittime plays sound1 and
 * sound3 in pairs, time times over.
 */
using UnityEngine;
using System.Collections;

public class FireworkSound2 : MonoBehaviour {
	
    public AudioClip sound1;
    public AudioClip sound3;
    public AudioSource AudioS;
    public bool isSelfAudioS;
    public float waittime;
    public float fireboomtime;
    public float wait;
    public int time;
    private void OnEnable()
    {
        if (isSelfAudioS)
        {
            AudioS = this.gameObject.GetComponent<AudioSource>();
        }
        StartCoroutine(fireworkSound1());
    }

    IEnumerator fireworkSound1()
    {

        yield return new WaitForSeconds(waittime);
        // Example: waittime 1, fireboomtime 0.5, wait 2, time 2 plays at 1, 1.5, 3.5 and 4
        // seconds; time 0 plays nothing.
        for(int i = 0;i < time; i++)
        {
            AudioS.PlayOneShot(sound1);

            yield return new WaitForSeconds(fireboomtime);

            AudioS.PlayOneShot(sound3);

            yield return new WaitForSeconds(wait);
        }
        
    }
}
