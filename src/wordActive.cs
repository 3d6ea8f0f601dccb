/*
 * Shows the wordFirework object when playWord is called.
 */
using UnityEngine;

public class wordActive : MonoBehaviour {
    //开启恭喜发财放烟花动画
    public GameObject wordFirework;
    public void playWord()
    {
        wordFirework.SetActive(true);
    }
}
