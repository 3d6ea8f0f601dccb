/*
 * Drives two Animator characters, gongJi and muJi, from left mouse clicks. A raycast hit on either
 * character's named collider steps that character through three trigger animations. A hit on
 * "Plane" spawns a click effect and, until two instances have been cracked, a jiDanPrefab instance
 * at the hit point, then sends the nearer character walking or running there. On arrival it plays
 * ZhuoDan, and at 90% of that state the instance plays "Puoke" and input reopens. buttonDown and
 * isPlane block new orders while one is running, and OnDisable resets them and returns both
 * characters to their rest markers.
 */
using UnityEngine;
using System;
using System.Timers;

public class ClickMoveNew : MonoBehaviour
{

	public float speed = 0.5f;
	public float distance = 5.0f;
	/// <summary>
	/// Cleared only while the ZhuoDan phase runs, so clicks are ignored until it ends; a move with
	/// no spawn leaves it set.
	/// </summary>
	private bool buttonDown = true;
	private bool isToIdle = true;
	/// <summary>
	/// False from a Plane click until the chosen character finishes its order; meanwhile clicks on
	/// the characters are ignored, but a new Plane click still retargets.
	/// </summary>
	private bool isPlane = true;
	/// <summary>
	/// Turns false once danNum reaches 2, after which Plane clicks only move a character.
	/// </summary>
	private bool isDanNum = true;

	public GameObject jiDanPrefab;//鸡蛋的预制件

	public GameObject gongJi;//实例化的公鸡
	public GameObject muJi;//实例化的母鸡
	private GameObject jiDanObj;//生成的鸡蛋
	private GameObject jiIntermediate;//即将移动的鸡

	public GameObject[] clickEffect = new GameObject[3];//点击特效

	public Animator gongJiAnim;
	public Animator muJiAnim;
	private int muJiAnimNum = 1;//使用TRIGGER切换动画，所以用整形来做判断

	private Animator jiIntermediateAnim;//即将移动的鸡的动画

	private JiRestPos gongJiRestPos;
	private JiRestPos muJiRestPos;

	private JiAnim jiAnimGongJi;
	private JiAnim jiAnimMuJi;

	public GameObject gongjiRestPosHit;
	public GameObject muJiRestPosHit;


	private bool isMove;//控制是否移动
	private bool animZhuoDan;//用于控制啄蛋的播放
	private bool isDan;//是否生成了蛋
	private Vector3 mTargetPos;//目标位置
	private int gongJiAnimNum;
	private int JiAnimNum;//使用TRIGGER切换动画，所以用整形来做判断
	private int danNum = 0;//鸡蛋的个数
	private int clickEffectNum = 0;//控制点击光效的序号
	/// <summary>
	/// Speed actually used for the current move: speed, or three times it, as chosen in
	/// JiMoveDistance.
	/// </summary>
	private float speedTwo;

	public AudioClip zhuFuYu2;//音效


	void Start()
	{
		// Each character keeps its Animator on its first child and its JiRestPos and JiAnim on
		// itself.
		gongJiAnim = gongJi.transform.GetChild(0).GetComponent<Animator>();
		gongJiRestPos = gongJi.GetComponent<JiRestPos>();
		jiAnimGongJi = gongJi.GetComponent<JiAnim>();

		muJiAnim = muJi.transform.GetChild(0).GetComponent<Animator>();
		muJiRestPos = muJi.GetComponent<JiRestPos>();
		jiAnimMuJi = muJi.GetComponent<JiAnim>();
	}


	void OnDisable()
	{
        animZhuoDan = false;
        isMove = false;
        buttonDown = true;
        isPlane = true;
        danNum = 0;
        isDanNum = true;


        // Placing both characters at the two rest-hit transforms restores the starting layout;
        // gongJiAnimNum, muJiAnimNum and clickEffectNum keep their values.
        gongJi.transform.position = gongjiRestPosHit.transform.position;
        muJi.transform.position = muJiRestPosHit.transform.position;
        gongJi.transform.rotation = gongjiRestPosHit.transform.rotation;
        muJi.transform.rotation = muJiRestPosHit.transform.rotation;

        // A cracked instance has already been released (jiDanObj set to null), so only one spawned
        // but not yet cracked is removed here.
        Destroy(jiDanObj);
	}


	void Update()
	{
		if (Input.GetMouseButtonDown(0) && buttonDown)//防止误触，当前动画播放完了之后才可以进行第二次点击事件
		{
			Vector3 mousePos = Input.mousePosition;//获取屏幕点击位置
			Ray ray = Camera.main.ScreenPointToRay(mousePos);

			RaycastHit hitInfo;
			if (Physics.Raycast(ray, out hitInfo))
			{
				if (hitInfo.collider.name == "GongJiZhuoDan-Test" && isPlane)
				{
					// Halts JiAnim's own trigger cycle and any walk back to rest, restarting both
					// timers, so the clicked animation is not overridden.
					jiAnimGongJi.StopJiAnimPlay();
					gongJiRestPos.JiStopRestPos();
                    // Incremented before the call: from 0 the first click plays ToPaiChiBang (1),
                    // the next ToShuLiYuMao (2), which resets to -1 so the third plays ToMingJiao
                    // (0).
                    gongJiAnimNum++;
					ClickJiAnim(gongJi, ref gongJiAnimNum);
					if (gongJiAnimNum == 2)
						gongJiAnimNum = -1;//因为ClickJiAnim((int)一直在变，所以要给id赋值为-1.
				}
				else if (hitInfo.collider.name == "GongJiZhuoDan-Test (1)" && isPlane)
				{
					jiAnimMuJi.StopJiAnimPlay();
					muJiRestPos.JiStopRestPos();
                    // Starts at 1, so the first click here plays ToShuLiYuMao, then the cycle runs
                    // 0, 1, 2.
                    muJiAnimNum++;
					ClickJiAnim(muJi, ref muJiAnimNum);
					if (muJiAnimNum == 2)
						muJiAnimNum = -1;//因为ClickJiAnim((int)一直在变，所以要给id赋值为-1.
				}

				else if (hitInfo.collider.name == "Plane")
				{
                    // Both rest returns are halted for the order; JiMoveDistance re-enables the
                    // one not chosen, and the mover's is re-enabled on arrival or when ZhuoDan
                    // ends.
                    gongJiRestPos.JiStopRestPos();
                    gongJiRestPos.enabled = false;
                    muJiRestPos.JiStopRestPos();
                    muJiRestPos.enabled = false;
                    isPlane = false;

					GameObject chuChang = GameObject.Find("SijiChuChang");
					if (jiDanObj != null && isDanNum)//只生成两颗鸡蛋
					{
						Destroy(jiDanObj);
					}
					mTargetPos = hitInfo.point;


                    // Effects are used in turn; with three entries the index runs 0, 1, 2, then
                    // wraps to 0.
                    Instantiate(clickEffect[clickEffectNum], mTargetPos, Quaternion.identity);
                    clickEffectNum++;
					if (clickEffectNum > clickEffect.Length - 1)
                        clickEffectNum = 0;

					if (isDanNum)
					{
						jiDanObj = Instantiate(jiDanPrefab, mTargetPos, Quaternion.identity) as GameObject;

						// Yaw is random in 0 to 180 degrees; danNum is 1 for the second instance.
						float randomRotation = RotationRandom();
						//控制第二颗鸡蛋播放语音
						if (danNum == 1)
							jiDanObj.GetComponent<JiDan2>().clipZhuFu = zhuFuYu2;
						jiDanObj.transform.Rotate(0, randomRotation, 0);
						jiDanObj.transform.parent = chuChang.transform;
					}
					// JiMoveDistance sets isMove again after choosing the mover, so a redirect
					// during a move takes effect at once.
					isMove = false;
					JiMoveDistance();
					jiIntermediate.GetComponent<JiAnim>().StopJiAnimPlay();
				}
			}
		}

		if (isMove)
		{
			animZhuoDan = false;
			jiIntermediate.transform.Translate(Vector3.forward * speedTwo * Time.deltaTime, Space.Self);

			// Arrival is any distance under 2.5 units; if spawning is still allowed the character
			// pecks via ToZhuoDan, otherwise it idles and input reopens immediately.
			if (Vector3.Distance(jiIntermediate.transform.position, mTargetPos) < 2.5)
			{
				isMove = false;
				if (isDanNum)
				{
					animZhuoDan = true;
					jiIntermediateAnim.SetTrigger("ToZhuoDan");
				}
				else
				{
                    jiIntermediate.GetComponent<JiRestPos>().enabled = true;
					animZhuoDan = false;
					buttonDown = true;
					isPlane = true;
					jiIntermediateAnim.SetTrigger("ToIdle");
				}
			}
		}

		if (animZhuoDan)
		{
			buttonDown = false;
			// Checking the state name first waits out the transition after ToZhuoDan before
			// reading its time.
			if (jiIntermediateAnim.GetCurrentAnimatorStateInfo(0).IsName("ZhuoDan"))
			{
				if (jiIntermediateAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.9f)
				{
					jiIntermediate.GetComponent<JiRestPos>().enabled = true;
					danNum++;

					//当第二个第二颗蛋生成之后禁止蛋的生成
					if (danNum >= 2)
						isDanNum = false;

					// After Puoke starts the reference is dropped, so neither a later Plane click
					// nor OnDisable destroys this instance.
					jiDanObj.GetComponent<Animator>().Play("Puoke", 0, 0);
					jiDanObj = null;
					animZhuoDan = false;
					buttonDown = true;
					isPlane = true;
				}
			}
		}
	}

	//播放鸡的动画
	void ClickJiAnim(GameObject jiObj, ref int JiAnimNum)
	{
		// Same first-child Animator as cached in Start; a counter outside 0 to 2 only logs an
		// error.
		Animator jiAnimTwo = jiObj.transform.GetChild(0).GetComponent<Animator>();
		//the switch to anim
		switch (JiAnimNum)
		{
			case 0:
				jiAnimTwo.SetTrigger("ToMingJiao");
				break;
			case 1:
				jiAnimTwo.SetTrigger("ToPaiChiBang");
				break;
			case 2:
				jiAnimTwo.SetTrigger("ToShuLiYuMao");
				break;
			default:
				Debug.LogError("鸡三套动画出错了");
				break;
		}
	}


	//计算两个鸡之间的距离
	void JiMoveDistance()
	{
		//自身与目标点的距离
		float gongJiMuDis = Vector3.Distance(gongJi.transform.position, mTargetPos);
		// The nearer character takes the order; on a tie muJi goes. At distance or more it gets
		// ToRun at three times speed (0.5 becomes 1.5), otherwise ToMove at speed; the other gets
		// ToIdle and its rest return re-enabled.
		float muJiMuDis = Vector3.Distance(muJi.transform.position, mTargetPos);
		if (gongJiMuDis < muJiMuDis)//公鸡离的近
		{
            jiIntermediate = gongJi;
			jiIntermediateAnim = gongJiAnim;
            muJiRestPos.enabled = true;
			if (gongJiMuDis >= distance)
			{
				speedTwo = speed * 3;
				muJiAnim.SetTrigger("ToIdle");
				jiIntermediateAnim.SetTrigger("ToRun");
				jiIntermediate.transform.LookAt(mTargetPos);
                isToIdle = true;
                isMove = true;
			}
			else
			{
			speedTwo = speed;
			muJiAnim.SetTrigger("ToIdle");
			jiIntermediateAnim.SetTrigger("ToMove");
			jiIntermediate.transform.LookAt(mTargetPos);
            isToIdle = true;
            isMove = true;
			}
		}
		else
		{
            jiIntermediate = muJi;
			jiIntermediateAnim = muJiAnim;
            gongJiRestPos.enabled = true;
			if (muJiMuDis >= distance)
			{
				speedTwo = speed * 3;
				gongJiAnim.SetTrigger("ToIdle");
                jiIntermediateAnim.SetTrigger("ToRun");
                jiIntermediate.transform.LookAt(mTargetPos);
                isToIdle = true;
                isMove = true;
			}
			else
			{
			speedTwo = speed;
			gongJiAnim.SetTrigger("ToIdle");
            jiIntermediateAnim.SetTrigger("ToMove");
            jiIntermediate.transform.LookAt(mTargetPos);
            isToIdle = true;
            isMove = true;
        }
		}
	}

	//随机产生旋转
	float RotationRandom()
	{
        // The float overload of Range includes both ends, 0 and 180.
        return UnityEngine.Random.Range(0, 180.0f);
	}
}
