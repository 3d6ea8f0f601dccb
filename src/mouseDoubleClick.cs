/*
 * Returns to the menu on a double click on the banger. Update records whether the latest left
 * press hit a collider named BianPao. When OnGUI sees a MouseDown event with clickCount 2 while
 * that flag is set, it calls gamemanager.TouchButton8 on the same object.
 */
using UnityEngine;

public class mouseDoubleClick : MonoBehaviour {

	private bool isclickbianpao;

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
				if(hit.collider.name == "BianPao")
				{
					isclickbianpao = true;
				}
				else
				{
					isclickbianpao = false;
				}
			}
			else
			{
				isclickbianpao = false;
			}
		}
	}
	
	void OnGUI()
	{
		Event e = Event.current;
		//点击了鞭炮并且是双击的时候
		if (isclickbianpao && e.isMouse && e.type == EventType.MouseDown && e.clickCount == 2)
		{
			//鞭炮回到放鞭炮的位置
			gameObject.GetComponent<gamemanager>().TouchButton8();
			isclickbianpao = false;
		}

	}
}
