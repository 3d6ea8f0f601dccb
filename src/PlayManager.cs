/*
 * Moves the player from swipes or the S and A keys. Sideways input changes the player's lane tag,
 * reparents it under the lane object that carries the same tag, and tweens it to that parent's
 * origin. A vertical swipe sets DataManager.isJump. Each frame it also applies the lane-mode
 * changes that RunningSet writes. It raises the rig toward jumpPot while jumping and drops it
 * while a downward raycast finds no "dimian" floor.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayManager : MonoBehaviour {
	//主角
	[SerializeField]
	private GameObject player;
	//三轨道
	[SerializeField]
	private GameObject[] runningThree;
	//二轨道
	[SerializeField]
	private GameObject[] runningTwo;	
	//判断是二轨道还是三轨道
	public enum runing {two, three};	
	//主角抬起的高度
	public float height;				
	//主角的rig
	private Transform chicken;			
	//跳跃最高位置
	private Transform jumpPot;			
	//主角的人物控制器
	private CharacterController chaController;		
	//主角是否碰撞到地板
	private bool isGrounded;			


	//↓上下拖动的次数
	private int touchCount;				
	//主角发射射线
	private Ray ray;					
	/// <summary>
	/// Filled each Update by a downward ray that starts one unit above the rig, is 1.1 long and
	/// uses mask 1&lt;&lt;1, so only layer 1 is tested. Only a hit named "dimian" counts as
	/// grounded; a miss or any other layer-1 surface lets the rig fall.
	/// </summary>
	private RaycastHit rayhit;			
	//主角是否在移动			
	private bool isMove;				
	//左右轨道 第一次点击
	private Vector2 touch1;				
	//左右轨道 点击第二次点击
	private Vector2 touch2;				
	//让不同控制方式只经过一次start
	private int touchNum;				

	/// <summary>
	/// runType and _runType start different, so the first Update calls Automatic(two) and sets up
	/// the two-lane layout.
	/// </summary>
	private void Start(){
		//找到人的translate
		chicken = player.transform.FindChild("rig");
		//找到跳跃最高位置
		jumpPot = player.transform.FindChild("jumppot");	
		//找到铁子的人物控制器
		chaController = chicken.GetComponent<CharacterController>();
		//设定一开始是几轨道
		DataManager.Instance.runType = runing.three;	
		DataManager.Instance._runType = runing.two;

		isMove = false;
	}

	private void Update () {
		//手机输入左右移动的部分
		if(!isMove){
			if(DataManager.Instance.chickenAim_now == "running"||DataManager.Instance.chickenAim_now == "jump" || DataManager.Instance.chickenAim_now == "spurt"){
				// A touch that begins arms touchNum. The first Moved delta that is clearly
				// horizontal (|x| >= |y| and |x| > 3) or clearly vertical (|y| > |x| and |y| > 1)
				// acts once and disarms it until the next Began or Ended. A delta of (5, 2) moves
				// right, (1, 2) jumps, and (2, 1) does nothing and keeps waiting.
				if(Input.touchCount == 1){

					//一次性执行此循环
					if(Input.touches[0].phase == TouchPhase.Began){
						touchNum = 1;
					}
					//takholding 持续运行
					if(Input.touches[0].phase == TouchPhase.Moved && touchNum != 0){ 
						//移动窗口的值赋给touch1 
						touch1 = Input.GetTouch(0).deltaPosition;
						//如果滑动的X轴大于Y轴 以及X轴移动值大于3关闭循环
						if(Mathf.Abs(touch1.x) >= Mathf.Abs(touch1.y) && Mathf.Abs(touch1.x) > 3){
							//关闭循环
							touchNum = 0;
							//大于0右移 小于0左移
							if(touch1.x > 0){
								//人物右移动
								TouchMove(true);	
							}
							else{
								//人物左移动
								TouchMove(false);	
							}
						}
						//判断Y轴大于X轴以及Y轴大于1关闭循环
						else if(Mathf.Abs(touch1.y) > Mathf.Abs(touch1.x) && Mathf.Abs(touch1.y) > 1){		
							//关闭循环
							touchNum = 0;		

							// Up and down swipes both jump, and only from "running", so a jump or
							// spurt is never restarted mid-air.
							if(DataManager.Instance.chickenAim_now == "running"){
								//人物开始跳跃
								DataManager.Instance.isJump = true;	
								//摸人状态切换
								DataManager.Instance.chickenAim_now = "jump";	
							}		
						}
					}
					//tTouho结束
					if(Input.touches[0].phase == TouchPhase.Ended){
						//关闭此循环
						touchNum = 1;
					}
				}				
			}
		}
		//电脑键盘输入
		if (Input.GetKeyDown(KeyCode.S)) {
			//移动
			TouchMove(true);
		}
		if(Input.GetKeyDown(KeyCode.A)){
			//移动
			TouchMove(false);
		}

		//判断几轨道  切换衣服
		if(DataManager.Instance.runType != DataManager.Instance._runType){
			// RunningSet flips _runType. Copying it into runType afterwards makes Automatic run
			// once per change.
			Automatic(DataManager.Instance._runType);
			DataManager.Instance.runType = DataManager.Instance._runType;
		}
		//人物处于下落状态设置人物Y轴
		if(!isGrounded && !DataManager.Instance.isJump){							
			chicken.transform.localPosition -= Vector3.up*height;
		}
		//判断人物跳跃状态     人物向上移动
		else if(DataManager.Instance.isJump){							
			//从当前位置开始向人物顶点位置移动
			chicken.position = Vector3.Lerp(chicken.position, jumpPot.position, Time.deltaTime*height);
			//判断跳跃临近位置的数值 如果小于1的话就切换状态为下降
			if(jumpPot.localPosition.y - chicken.localPosition.y < 1f){
				// Each frame Lerp closes a Time.deltaTime*height share of the remaining gap
				// (height 5 at 60 fps is about 8%), so the rig never quite reaches jumpPot. The
				// jump therefore ends once the rig is within one local unit below it.
				DataManager.Instance.isJump = false;
			}
		}

		//从主角发射射线 射线发射的方向为－Y轴
		ray = new Ray(chicken.position + Vector3.up, Vector3.up*-1f);		
		//Debug 显示辐射发射的状态的线
		Debug.DrawRay(chicken.position + Vector3.up, Vector3.up*-1.1f, Color.red);			
		//判断射线是否碰撞到地板
		if(Physics.Raycast(ray, out rayhit, 1.1f, (1<<1))){					
			//如果碰撞到的地板不是地面地板
			if(rayhit.transform.name != "dimian"){							
				//切换主角落下状态
				isGrounded = false;											
			}
			//碰撞到地板不做处理原地停留
			else{															
				//原地停留
				isGrounded = true;											
			}
		}
		else{
			//切换主角落下状态
			isGrounded = false;							
		}

		
	}
	//设置主角移动的处理 以及轨道状态的tag设置使人物换衣服
	private void TouchMove(bool right_or_left){
		//向右滑动
		if(right_or_left){
			// Tags step one lane per call. With true, "right" or any other non-middle tag becomes
			// "middle" and "middle" becomes "left", while "left" stays and skips the reparent.
			// With false the same holds mirrored toward "right".
			if(player.tag != "left"){
				if(player.tag != "middle"){
					player.tag = "middle";		
				}
				else{
					player.tag = "left";
				}
				//设置衣服换装
				SetPant(runningThree);
			}		
		}
		//向左滑动
		else{
			if(player.tag != "right"){
				if(player.tag != "middle"){
					player.tag = "middle";		
				}
				else{
					player.tag = "right";
				}
				//设置衣服换装
				SetPant(runningThree);
			}		
		}
		//设置移动防止人物在移动中按移动按钮
		StartCoroutine(ItweenPrant());											
	}
	//控制人物换衣服  当开始为 two 时一共2种换装状态 three时 3个换装状态
	private void Automatic(runing type){													
		//设置成二轨道换装
		if(type == runing.two){									
			//设置人物的tag 在left和right中切换
			PlayTag();															
			//设置人物的衣服
			SetPant(runningTwo);												
		}
		//设置成三轨道换装
		else{																	
			//设置人物的tag为middle
			player.tag = "middle";												
			//开始换装
			SetPant(runningThree);												
		}
	}
	//人物的换装代码 参数为轨道类型
	private void SetPant(GameObject[] runType){									
		//获取二轨道或者三轨道元素
		foreach(GameObject arr in runType){										
			//当换装元素的tag等于轨道元素的tag时
			if(arr.tag == player.tag){											
				//给主角设置父类  并开始换装
				player.transform.parent = arr.transform;						
			}
		}
	}
	//设置换装tag
	private void PlayTag(){	
		//只有当前tag为middle时 生成一个随机数 来让人物换装
		if(player.tag == "middle"){												
			// Only from "middle" is the tag set to "left" or "right", with even odds. Any other
			// tag is kept, so SetPant then matches that lane.
			int num = Random.Range(0, 2);							
			if(num == 0){														
				//切换到左轨道
				player.tag = "left";											
			}
			else{																
				//切换到右轨道
				player.tag = "right";											
			}
		}
	}
	//设置主角的移动 在移动前先暂停移动并移动回到初始位置 防止bug的诞生
	private IEnumerator ItweenPrant(){
		//暂停
		iTween.Stop(player);
		// Stops any running tween and waits one frame. It then slides the player to local zero,
		// which is the origin of the lane object it was just parented under, at iTween speed 25.
		yield return 1;
		//移动回复初始位置
		iTween.MoveTo(player, iTween.Hash("position",Vector3.zero,"islocal",true,"speed",25));
	}
}
