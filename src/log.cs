using UnityEngine;

public class log : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Runs every frame; the marker lines bracket one object's local position, rotation and
		// scale.
		print (transform.name+"+++++++++++++++++++++++++++++++++++++++++++");
		print (transform.localPosition);
		print (transform.localRotation);
		print (transform.localScale);
		print (transform.name+"+++++++++++++++++++++++++++++++++++++++++++");

	}
}
