/*
 * Moves one character with the legacy Animation component: any raycast hit replaces the spawned
 * jiDanPrefab instance with a new one at that point, and the character walks there with "Move".
 * Within 3 units it crossfades to "ZhuoDan" and the instance plays "dan0"; at 90% of ZhuoDan it
 * returns to "IDLE" and clicks are accepted again.
 */
using UnityEngine;

public class ClikMove : MonoBehaviour
{
	public GameObject jiDanPrefab;
	public GameObject gongJi;

	private GameObject jiDanObj;

	public Animation gongJiAnim;

	private bool isMove;
	private bool animZhuoDan;

	public float speed = 0.5f;
	private Vector3 mTargetPos;

	private bool buttonDown = true;


	void Start()
	{
		gongJiAnim = gongJi.transform.GetChild(0).GetComponent<Animation>();
	}


	void OnDisable()
	{
		animZhuoDan = false;
		buttonDown = true;
		Destroy(jiDanObj);
	}




				
	void Update()
	{

			

		if (Input.GetMouseButtonDown(0) && buttonDown)
		{
			Vector3 mousePos = Input.mousePosition;
			Ray ray = Camera.main.ScreenPointToRay(mousePos);

			RaycastHit hitInfo;
			if (Physics.Raycast(ray, out hitInfo))
			{
				GameObject chuChang = GameObject.Find("SijiChuChang");
				if (jiDanObj != null)
					{
						Destroy(jiDanObj);
					}
				mTargetPos = hitInfo.point;
				
				
				jiDanObj = Instantiate(jiDanPrefab, mTargetPos, Quaternion.identity) as GameObject;
				jiDanObj.transform.parent = chuChang.transform;

				gongJi.transform.LookAt(mTargetPos);
				isMove = true;

			}
		}

		if (isMove)
		{
			animZhuoDan = false;
			gongJiAnim.CrossFade("Move", 0.2f);
			gongJi.transform.Translate(Vector3.forward * speed * Time.deltaTime, Space.Self);

			if (Vector3.Distance(gongJi.transform.position, mTargetPos) < 3)
			{
				isMove = false;
				animZhuoDan = true;
				gongJiAnim.CrossFade("ZhuoDan", 0.2f);
			}
		}

		if (animZhuoDan)
		{
            buttonDown = false;
            // Play("dan0") is called on every frame of the pecking phase until ZhuoDan reaches
            // 0.9.
            jiDanObj.GetComponent<Animation>().Play("dan0");
            Debug.Log(jiDanObj.name);



            
            if (gongJiAnim.IsPlaying("ZhuoDan") && gongJiAnim["ZhuoDan"].normalizedTime >= 0.9f)
			{
					// Dropping the reference leaves the instance to its own script, so OnDisable
					// no longer destroys it.
					jiDanObj = null;
                    gongJiAnim.CrossFade("IDLE", 0.2f);
					animZhuoDan = false;
                    buttonDown = true;
			}
		}
	}
}
