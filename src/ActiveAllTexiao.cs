/*
 * On each enable, activates texiao1 and texiao2 and sets both animators to PlaySpeed.
 */
using UnityEngine;

public class ActiveAllTexiao : MonoBehaviour {
	
	public GameObject texiao1;
	public Animator left;
	public GameObject texiao2;
	public Animator right;
	public float PlaySpeed;
	

	private void OnEnable() {
		texiao1.SetActive(true);
		left.speed = PlaySpeed;
		texiao2.SetActive(true);
		right.speed = PlaySpeed;

	}
}
