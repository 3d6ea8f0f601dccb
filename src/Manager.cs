/*
 * Scrolls a set of map slots toward the player and recycles them. Awake stores each slot's
 * position, and OnDisable restores it. OnEnable puts a map prefab named "map" in every slot. While
 * DataManager.isPlay and isPlay2 are both true, Update shifts each slot back along local z by
 * speed every frame. Once a slot passes the player's start z, Update gives it a random map and
 * moves it to where slot 2 stood on enable. Speed also rises for each new thousand points.
 */
using UnityEngine;
using System.Collections.Generic;

public class Manager : MonoBehaviour {
	[SerializeField]
	private GameObject player;
	//决定地图的位置数量
	[SerializeField]
	private GameObject[] mapsPot;
	//决定地图有多少种元素
	[SerializeField]
	private GameObject[] maps;
	//地图的滑动速度
	[SerializeField]
	private	float speed;
	//地图行走的距离
	public float speedData;			
	//主角的起始位置
	private Vector3 startPot;		
	private Vector3 overPot;		
	//效果光波
	[SerializeField]		
	private GameObject effce;		

	private Vector3[] startPots;		
	//生成地图
	private Dictionary<int, GameObject> map_pf;		
	private int count;					
	//当前分数
	private float scoreCount;			
	//需要提升的分数
	private float scoreUp;				

	// 初始化四个地图
	private void Awake(){
		startPots = new Vector3[mapsPot.Length];
		for(int i = 0; i < mapsPot.Length; i++){
			startPots[i] = mapsPot[i].transform.position;
		}
	}
	//开始游戏的运行代码
	private void OnEnable(){
		//判断游戏是否暂停
		DataManager.Instance.isPlay2 = true;
		//记录主角的起始位置
		startPot = player.transform.position;
		//记录离开位置
		overPot = mapsPot[2].transform.position;
		//设置地图速度
		speed = 0.09f;
		scoreCount = 0;

		//初始化进行游戏的时候生成地图
		for(int i = 0; i < mapsPot.Length; i++){
			count = i;
			// Slots 0 to 2 get maps 0 to 2 in order and slot 3 gets a random one of those three.
			// So maps needs three entries, and mapsPot needs at least three for overPot to be
			// read.
			if(i == 3){
				count = Random.Range(0,3);
			}
			GameObject map2 = Instantiate(maps[count],Vector3.zero,maps[count].transform.rotation) as GameObject;
			map2.name = "map";
			map2.transform.parent = mapsPot[i].transform;
			map2.transform.localPosition = Vector3.zero;
		}

	}
	//结束游戏后的代码
	private void OnDisable(){
		//游戏结束使地图回位
		for(int i = 0; i < mapsPot.Length; i++){
			mapsPot[i].transform.position = startPots[i];
			//若有子物体删除地图
			if(mapsPot[i].transform.childCount > 0){
				for(int j = 0; j < mapsPot[i].transform.childCount; j++){
					Destroy(mapsPot[i].transform.FindChild("map").gameObject);
				}
			}
		}
	}

	private void Update () {
		//判断地图是否应该动起来
		if(DataManager.Instance.isPlay && DataManager.Instance.isPlay2){
			scoreUp = DataManager.Instance.score;
			if(DataManager.Instance.score <= 0){
				scoreCount = 0;
			}
			//判断分数是否到一千分，达到让跑速加快
			if((scoreUp - scoreCount*1000) >= 1000){
				SetSpeed(true);
			}

			foreach(GameObject map in mapsPot){
				//判断地图是否回复初始位置  将地图删除	
				if(map.transform.position.z <= startPot.z){				
					count = Random.Range(0,3);
					Destroy(map.transform.FindChild("map").gameObject);
					map.transform.position = overPot;
					GameObject map2 = Instantiate(maps[count],Vector3.zero,maps[count].transform.rotation) as GameObject;
					map2.name = "map";
					map2.transform.parent = map.transform;
					map2.transform.localPosition = Vector3.zero;
				}
				//地图行走
				map.transform.localPosition -= Vector3.forward*speed;
			}
		}
	}
	//加速使用的效果
	public void SetSpeed(bool isSpeed){
		if(isSpeed){
			scoreCount++;
			effce.SetActive(true);
			DataManager.Instance.chickenAim_now = "spurt";
			speed += speedData;
		}
		//加速完成关闭效果
		else{
			effce.SetActive(false);
		}
	}
	
}
