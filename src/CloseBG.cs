/*
 * istouch hides this object; myReset zeroes five PlayerPrefs flags, so first-touch tips checked
 * against 1 show again.
 */
using UnityEngine;

public class CloseBG : MonoBehaviour {
	public void istouch()
	{
		this.gameObject.SetActive(false);

	}
	public void myReset()
	{
		PlayerPrefs.SetInt("FirstHuochaiMove", 0);
		PlayerPrefs.SetInt("FirstBianpaoTouch", 0);
		PlayerPrefs.SetInt("FirstHuochaiTouch", 0);
		PlayerPrefs.SetInt("FirstYanhuaTouch", 0);
		PlayerPrefs.SetInt("FirstButtonTouch", 0);

	}
}
