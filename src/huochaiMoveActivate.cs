/*
 * Each time it is enabled, waits 1.5 s and then turns on the yihuochai scripts of all five bangers
 * and the firework, which gamemanager's reset turns off. The first time ever, it also shows
 * HuochaiMove, tracked in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class huochaiMoveActivate : MonoBehaviour {
	public GameObject bianpao1000;
	public GameObject bianpao5000;
	public GameObject bianpao66666;
	public GameObject bianpao88888;
	public GameObject bianpao99999;
	public GameObject yanhua;
    public GameObject HuochaiMove;
	private Coroutine waitRoutine;

	void OnEnable () {
		
		waitRoutine = StartCoroutine(myWait());
	}
	
	void OnDisable () {
		// Disabling the component alone does not stop its coroutines, so a disable within the 1.5
		// s would otherwise still switch the scripts on.
		if (waitRoutine != null)
			StopCoroutine(waitRoutine);
	}

	IEnumerator myWait()
	{
		yield return new WaitForSeconds (1.5f);
		bianpao1000.GetComponent<yihuochai>().enabled = true;
		bianpao5000.GetComponent<yihuochai>().enabled = true;
		bianpao66666.GetComponent<yihuochai>().enabled = true;
		bianpao88888.GetComponent<yihuochai>().enabled = true;
		bianpao99999.GetComponent<yihuochai>().enabled = true;
		yanhua.GetComponent<yihuochai>().enabled = true;

        int tip = PlayerPrefs.GetInt("FirstHuochaiMove");
        if (tip != 1)
        {
            HuochaiMove.SetActive(true);
            PlayerPrefs.SetInt("FirstHuochaiMove", 1);
        }

    }
}
