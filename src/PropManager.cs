/*
 * Fills the item slots under this object's "two" and "three" children each time it is enabled.
 * OnEnable gathers the direct children of each as slot lists and starts one InstertPf coroutine
 * per list. The two coroutines run interleaved and share the count field. Each one empties its
 * slots, waits a frame, then places coins in column runs, run-ending items and a few random
 * obstacles, yielding frames between placements.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PropManager : MonoBehaviour {
	//判断障碍物的状态
	enum range{zhangai, jinbi, kong}
	//所有元素
	public GameObject[] pf;	
	//二轨道
	private Transform two;				
	//三轨道
	private Transform three;			
	private List<Transform> child_two;	
	private List<Transform> child_three;
	//唯一性
	private int count;					

	//唤醒道具时候加载游戏元素
	private void OnEnable(){
		//设置唯一值参数
		count = 0;
		//获取道具键
		two = transform.FindChild("two");		
		three = transform.FindChild("three");
		//获取组件道具的孩子节点
		child_two = InstertProp(two);		
		child_three = InstertProp(three);
		//开启生成道具协程 用参数为歌词生成道具的协程传参
		StartCoroutine("InstertPf", child_three);	
		StartCoroutine("InstertPf", child_two);
	}
	//获取道具子物体
	private List<Transform> InstertProp(Transform prop){				
		//创建子物体去向
		List<Transform> children = new List<Transform>();		
		//循环 并将子物体的孩子放入孩子里 集合中
		foreach (Transform item in prop){									
			children.Add(item);
		}
		//返回生成的子物体
		return children;													
	}

	//生成道具的协程
	private IEnumerator InstertPf(List<Transform> childs){	

		foreach(Transform item in childs){
			// Destroy takes effect at the end of the frame. The yield below is what lets the
			// childCount == 0 checks see the cleared slots.
			if(item.childCount > 0){										
				Destroy(item.GetChild(0).gameObject);						
			}
		}	

		//延迟一帧
		yield return null;													
		//判断是二轨道还是三轨道  true为二轨道 false为三轨道
		bool two_of_three = false;											
		// An empty list stops after that wait.
		if(childs.Count == 0){
			yield break;													
		}
		//如果道具的父物体是三轨道  设置为二轨道
		if(childs[0].transform.parent.name == "three"){						
			// A list whose first slot sits under an object named "three" takes the second branch
			// below; any other list takes the first.
			two_of_three = true;											
		}

		//判断是否要产生游戏障碍物的对象（MushRoom）
		bool isTree = false;													
		//和上一个生成道具相互独立的条件
		bool isBool = false;												
		//产生0或1的随机数来生成其他道具
		int isInt = Random.Range(0, 2);										
		//生成不需要障碍物的条件
		List<int> number = new List<int>();									

		//如果是三轨道 \Running\Three
		if(!two_of_three){													
			//循环
			for(int i = 0; i < childs.Count; i++){							
				//添加判断
				if(childs[i].childCount == 0){								
					//生成物体名字为数量
					childs[i].name = i.ToString();							
					// Coin runs treat i % 3 as a column and i / 3 as a row. With isBool false, the
					// first empty slot outside isInt's column gets pf[1] and starts a run. Later
					// empty slots in that column get pf[1] until one lies more than two rows past
					// the start, which gets pf[2] and ends the run. From isInt 0, slot 1 starts a
					// run, slots 4 and 7 extend it, slot 10 gets pf[2], and slot 11 starts the
					// next run.
					if(isBool == true){		
						//和之前生成道具相互独立 且产生随机数道具独立
						if(isInt%3 == i%3 && isInt/3+2 < i/3){		
							//开始进行下一次循环
							yield return null;								
							//生成道具
							GameObject obj = Instantiate(pf[2],childs[i].position, pf[2].transform.rotation) as GameObject;
							//设置为对应的孩子
							obj.transform.parent = childs[i];
							//生成随机数作为条件保证不会轮空
							isInt = i;
							//设置数据为假值
							isBool = false;
						}
						//道具编号和随机数相同时
						else if(isInt%3 == i%3){								
							//生成道具
							GameObject obj = Instantiate(pf[1],childs[i].position, pf[1].transform.rotation) as GameObject;
							//设置为对应的孩子
							obj.transform.parent = childs[i];	
						}
					}
					else{
						//道具编号和随机数不相同时
						if(isInt%3 != i%3){										
							//创建柱子
							isBool = true;										
							//记录当前条数
							isInt = i;											
							//生成道具
							GameObject obj = Instantiate(pf[1],childs[i].position, pf[1].transform.rotation) as GameObject;
							//设置为对应的孩子
							obj.transform.parent = childs[i];	
						}
					}
				}
			}

			//重复直到量大于目前道具数
			isBool = false;
			//判断在beginstep中使用还是当前position
			bool isIntB = false;
			//生成0或1的随机数去生成
			isInt = Random.Range(0, 2);
			//循环匹配道具数量

			for(int i = 0; i < childs.Count; i++){
				if(childs[i].childCount == 0){									
					//设置协程
					yield return null;											
					// Each empty slot has a 16 in 100 chance (rolls 0 to 15). count goes up before
					// placing, and the pass stops once it exceeds 3. This branch does not reset
					// count, so it continues from whatever OnEnable or the other coroutine left.
					if(Random.Range(0, 100) <= 15){								
						//生成不重复道具
						isIntB = true;											
						//判断不需要障碍物的条件
						foreach(int j in number){								
							if(j-3 < i && i < j+3)
								isIntB = false;
						}
						if(isIntB){												
							//计数
							count ++;											
							//障碍物最多三个
							if(count > 3){
								break;
							}
							//添加障碍物
							GameObject obj = Instantiate(pf[0],childs[i].position, pf[0].transform.rotation) as GameObject;
							//设置为对应的孩子
							obj.transform.parent = childs[i];					
						}
					}
				}		
			}
			//三轨道结束
		}
		//二轨道 \Running\Two
		else{
			for(int i = 0; i < childs.Count; i++){
				//生成障碍物
				if(Random.Range(0, 100) <= 10){							
					// A roll of 0 to 10 (11 in 100) at an even index places pf[3], and isTree
					// allows at most one per list.
					if((i+1)%2 != 0 && isTree == false){			
						isTree = true;	
						//添加障碍物
						GameObject obj = Instantiate(pf[3],childs[i].position, pf[3].transform.rotation) as GameObject;
						//设置为对应的孩子
						obj.transform.parent = childs[i];					
					}	
				}
			}
			for(int i = 0; i < childs.Count; i++){
				if(childs[i].childCount == 0){									
					//生成以上代码
					childs[i].name = i.ToString();								
					if(isBool == true){											
						// Same coin-run rule as in the first branch.
						if(isInt%3 == i%3 && isInt/3+2 < i/3){					
							yield return null;									
							GameObject obj = Instantiate(pf[2],childs[i].position, pf[2].transform.rotation) as GameObject;
							obj.transform.parent = childs[i];					
							isInt = i;											
							isBool = false;											
						}
						else if(isInt%3 == i%3){								
							GameObject obj = Instantiate(pf[1],childs[i].position, pf[1].transform.rotation) as GameObject;
							obj.transform.parent = childs[i];						
						}
					}
					else{
						if(isInt%3 != i%3){										
							isBool = true;
							isInt = i;												
							GameObject obj = Instantiate(pf[1],childs[i].position, pf[1].transform.rotation) as GameObject;
							obj.transform.parent = childs[i];						
						}    
					} 
				}
			}
			//重置唯一串
			count = 0;																
			isBool = false;															
			bool isIntB = false;													
			isInt = Random.Range(0, 2);												
			for(int i = 0; i < childs.Count; i++){
				if(childs[i].childCount == 0){										
					yield return null;												
					if(Random.Range(0, 100) <= 15){								
						//创建判断条件
						isIntB = true;												
						//判断不重复条件
						foreach(int j in number){									
							if(j-3 < i && i < j+3)
								isIntB = false;
						}
						if(isIntB){													
							//唯一判断
							count ++;												
							//障碍物最多三个
							if(count > 3){
								break;
							}
							//添加障碍物
							GameObject obj = Instantiate(pf[0],childs[i].position, pf[0].transform.rotation) as GameObject;
							//设置为对应的孩子
							obj.transform.parent = childs[i];						
						}
					}
				}		
			}
		}
	}

	/*障碍物随机数获取*/
	private int RandomRange(int i){
		//  rang.kong
		if(i == 2){
			// Returns 0 or 1. When i is 2 either value can come back; otherwise it redraws until
			// it gets the value other than i, so 0 gives 1 and 1 gives 0.
			return Random.Range(0, 2);
		}
		else{
			while(true){
				//生成不等于默认值的随机数
				int ii = Random.Range(0, 2);
				if(ii != i){
					return ii;
				}
			}
		}
	}
}
