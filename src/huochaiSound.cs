/*
 * On each enable, plays this object's AudioSource after 0.6 s, then deactivates the object 1 s
 * later so the next activation plays it again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class huochaiSound : MonoBehaviour {

	void OnEnable()
	{
		StartCoroutine (playsound());
	}
	IEnumerator playsound(){
		yield return new WaitForSeconds(0.6f);
		gameObject.GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(1f);
		gameObject.SetActive(false);
	}
}
