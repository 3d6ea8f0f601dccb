/*
 * Turns texiao, AudioS and word off on both enable and disable, so each activation starts with all
 * three inactive.
 */
using UnityEngine;

public class bianpaoActivate : MonoBehaviour {
	public GameObject texiao;
	public GameObject AudioS;
	public GameObject word;

	private void OnEnable() {
		texiao.SetActive(false);
		AudioS.SetActive(false);
		word.SetActive(false);
		
	}

	private void OnDisable() {
		texiao.SetActive(false);
		AudioS.SetActive(false);
		word.SetActive(false);
		
	}
}
