/*
 * Hides its object on start; IsHide later sets its active state from the argument.
 */
using UnityEngine;

public class Hide : MonoBehaviour {
    // Use this for initialization
    void Start () {
        transform.gameObject.active = false;
    }
	
	public void IsHide(bool show) {
        transform.gameObject.active = show;
    }
}
