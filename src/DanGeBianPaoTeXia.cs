/*
 * Activates child 0, or activates child 1's first child while shrinking child 1 to 0.001 scale.
 */
using UnityEngine;

public class DanGeBianPaoTeXia : MonoBehaviour {
	
    void texiao1Active()
    {
        transform.GetChild(0).gameObject.SetActive(true);
    }

    void texiao2Active()
    {
        transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
        transform.GetChild(1).localScale = new Vector3(0.001f, 0.001f, 0.001f) ;
    }
}
