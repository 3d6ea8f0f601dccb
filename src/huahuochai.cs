/*
 * Starts the match-strike animation when a left click's raycast hits a collider named Match1: the
 * parent's Animator and the Huochai Animator both resume at speed 1, and this object's first child
 * is shown.
 */
using UnityEngine;

public class huahuochai : MonoBehaviour {
	public Animator Huochai;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit))
			{
				if(hit.collider.name == "Match1")
				{
					HuoChaiPlay();
				}
			}
		}
	}

	void HuoChaiPlay()
	{
		transform.parent.GetComponent<Animator>().speed  = 1;
		Huochai.speed = 1;
		gameObject.transform.GetChild(0).gameObject.SetActive(true);
	}
}
