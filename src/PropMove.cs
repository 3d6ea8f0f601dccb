/*
 * Bobs objects tagged "prop" between dir above and dir below their starting local position. Any
 * other object gets one random rotation about Y on its first Update.
 */
using UnityEngine;

public class PropMove : MonoBehaviour {
	//要上移的位置
	private Vector3 newPos;		
	//需要下移的位置
	private Vector3 newPos2;	
	//从自身获取的位置
	private Vector3 slefPos;	
	//判断上下移动
	private bool isDown;		
	//速度一起都一样7
	public float speed;	
	//偏移范围0.2
	public float dir;			
	//是否需要赋予删自身一个随机数
	private int count;				
	
	private void Start () {
		//获取自身位置
		slefPos = transform.localPosition;
		//上移位置
		newPos = slefPos + new Vector3(0, dir, 0);
		//下来位置
		newPos2 = slefPos - new Vector3(0, dir, 0);
	}
	
	private void Update () {
		/*设置道具上下移动*/
		if(this.tag == "prop"){
			//向上移动
			if(isDown){										
				//判断撞车之前的距离
				if((newPos.y - transform.localPosition.y) > 0.2f){	
					//向上移动道具 Lerp是平滑移动的函数
					transform.localPosition = Vector3.Lerp(transform.localPosition, newPos, Time.deltaTime*speed);
				}
				else{
					//改变移动标志
					isDown = !isDown;								
				}			
			}
			//向下移动
			else{											
				// Lerp only approaches its target, so the direction flips once the item is within
				// 0.2 of it. isDown starts false, so movement begins downward. With dir 0.5 the
				// item turns around near +0.3 and -0.3; with dir 0.2 or less it flips every frame
				// and stays put.
				if((newPos2.y - transform.localPosition.y) < -0.2f){
					transform.localPosition = Vector3.Lerp(transform.localPosition, newPos2, Time.deltaTime*speed);
				}
				else{
					isDown = !isDown;
				}
			}
		}
		else{
			if(count == 0){
				count++;
				//设置障碍物随机的位置
				transform.eulerAngles = new Vector3(0, Random.Range(0, 360), 0);	
			}
		}
	}
}
