/*
 * OnClick1 hides moxing and plane, then a coroutine shows moxing again after one second. plane
 * stays hidden, and OnClick2 does nothing.
 */
using UnityEngine;
using System.Collections;

public class UIManager : MonoBehaviour {
	public GameObject moxing;
	public GameObject plane;

	void Start () {
	
	}
	
	void Update () {
	
	}
    public void OnClick1()
    {
        moxing.SetActive(false);
        StartCoroutine(xunhuan());
        plane.SetActive(false);
    }
    IEnumerator xunhuan()
    {

        yield return new WaitForSeconds(1.0f);
        moxing.SetActive(true);
    }
    public void OnClick2()
    {
        

    }


}
