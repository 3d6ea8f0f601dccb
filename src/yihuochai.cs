/*
 * Lets the player drag a match onto a fuse. Pressing on the Match1 collider picks its grandparent
 * as the match, which then follows the pointer while the button is held and a nested child of
 * huochai is active. Once the match tip is within 40 screen pixels of the fuse point, the effect
 * shows and huochai is hidden; for a banger, its animation and sound also start.
 */
using UnityEngine;

public class yihuochai : MonoBehaviour {
	//鞭炮引线
	public Transform yinxian;
	//鞭炮火柴棒Ignition
	public Transform firePos;
	//点燃鞭炮的速度
	public float Playspeed;
	//鞭炮动画
	public Animator bianpao;
	//点燃鞭炮之后的点燃特效
	public GameObject texiao;
    //点燃鞭炮之后的声音
    public GameObject sound;
    //是鞭炮还是烟花
    public bool isfirework;
	//火柴
	public GameObject huochai;
	//当前的火柴
	private Transform huochaimove;
	//火柴是否跟随鼠标移动
	private bool move;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButton(0))
		{
			//射线碰到的点
			RaycastHit hit;
			if (Input.GetMouseButton(0))
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				//如果射线从摄像机发出点击屏幕的时候碰到的物体的名字是火柴的名字
				if (Physics.Raycast(ray, out hit))
				{
					if(hit.collider.name == "Match1")
					{
						huochaimove = hit.collider.transform.parent.parent;
						move = true;
					}
				}
			}
			if (move == true && huochai.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject.activeSelf) {
				//火柴的位置由世界坐标转化为屏幕坐标，将给的Input的x，y的值赋值给屏幕坐标转化出来的坐标
				Vector3 tranMouse_z = Input.mousePosition;
				//将屏幕坐标x,y和火柴的world坐标的z坐标赋值给火柴让火柴移动
				tranMouse_z.z = 36;
				huochaimove.position = Camera.main.ScreenToWorldPoint (tranMouse_z);
				//鞭炮引线激活了才执行
				if (yinxian.parent.gameObject.activeSelf) {
					//将引线的id点的世界坐标转换为屏幕坐标
					Vector3 screenYin = Camera.main.WorldToScreenPoint (yinxian.position);
					//将火柴棒的引燃点的世界坐标转换为屏幕坐标
					Vector3 screenPos = Camera.main.WorldToScreenPoint (firePos.position);
					//当引燃点的世界坐标转换为屏幕坐标
					if (Mathf.Abs(screenYin.x - screenPos.x) < 40 && Mathf.Abs(screenYin.y - screenPos.y) < 40) {
						if(isfirework)
						{
						}
						else
						{
							bianpao.speed = Playspeed;
							sound.SetActive(true);
						}
						texiao.SetActive (true);
						//火柴失活
						huochai.SetActive (false);
					}
				}
			}
		}
		if (Input.GetMouseButtonUp (0)) {
			move = false;
		}
	}
}
