/*
 * Start shows this object and hides camera and readyUI. xiaoshi reverses that, showing camera and
 * readyUI and hiding this object.
 */
using UnityEngine;

public class cameractive : MonoBehaviour {
    public GameObject camera;
    public GameObject readyUI; 

	void Start () {
        gameObject.SetActive(true);
        camera.SetActive(false);
        readyUI.SetActive(false);
	
	}
	
	void Update () {
	
	}
    public void xiaoshi()
    {
        camera.SetActive(true);
        gameObject.SetActive(false);
        readyUI.SetActive(true);
    }
}
