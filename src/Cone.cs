using UnityEngine;
using System.Collections;

/// <summary>
/// Removes its object three seconds after it starts.
/// </summary>
public class Cone : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine(myWait());
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    IEnumerator myWait()
    {
        yield return new WaitForSeconds(3);
        Destroy(this.gameObject);
    }
}
