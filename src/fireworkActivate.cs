/*
 * Deactivates texiao and fireworkTouchPlane1 whenever this component is enabled or disabled.
 */
using UnityEngine;

public class fireworkActivate : MonoBehaviour {
	public GameObject texiao;
	public GameObject fireworkTouchPlane1;

	private void OnEnable() {
		texiao.SetActive(false);
		fireworkTouchPlane1.SetActive(false);
	}

	private void OnDisable() {
		texiao.SetActive(false);
		fireworkTouchPlane1.SetActive(false);
	}
}
