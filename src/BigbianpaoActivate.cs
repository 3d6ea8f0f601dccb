/*
 * Deactivates the same five objects on both enable and disable, so each enable starts with all of
 * them off whatever state they were left in.
 */
using UnityEngine;

public class BigbianpaoActivate : MonoBehaviour {
	
	public GameObject Texiao1;
	public GameObject Texiao2;
	public GameObject Texiao3;
	public GameObject AudioS;
	public GameObject Word;
	
	private void OnEnable() {
		Texiao1.SetActive(false);
		Texiao2.SetActive(false);
		Texiao3.SetActive(false);
		AudioS.SetActive(false);
		Word.SetActive(false);
	}

	private void OnDisable() {
		Texiao1.SetActive(false);
		Texiao2.SetActive(false);
		Texiao3.SetActive(false);
		AudioS.SetActive(false);
		Word.SetActive(false);
	}

}
