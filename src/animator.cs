/*
 * Start and Update are empty, so this component has no run-time effect.
 */
using UnityEngine;

public class animator : MonoBehaviour {

	void Start () {
        
	
	}
	
	void Update () {
	
	}

    
}
