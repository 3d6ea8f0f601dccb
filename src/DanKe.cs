/*
 * Hides four assigned objects at once through DanKeDisable; Start and Update do nothing.
 */
using UnityEngine;

public class DanKe : MonoBehaviour {

    public GameObject danKe1;
    public GameObject danKe2;
    public GameObject danKe3;
    public GameObject danKe4;
	void Start () {
	    
	}
	
	void Update () {
	
	}

    void DanKeDisable(){
        danKe1.SetActive(false);
        danKe2.SetActive(false);
        danKe3.SetActive(false);
        danKe4.SetActive(false);
    }
}
