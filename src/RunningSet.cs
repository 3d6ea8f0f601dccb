/*
 * When a layer-8 collider leaves this trigger, DataManager._runType flips between two and three
 * for PlayManager to apply. Any other object that leaves is moved to (99, 99, 99).
 */
using UnityEngine;

public class RunningSet : MonoBehaviour {
	private GameObject player;
	private PlayManager runningType;
	private void Start(){
		player = GameObject.Find("player");
		runningType = player.GetComponent<PlayManager>();
	}
	//控制玩家的下落  以及游戏元素是怎么产生的
	private void OnTriggerExit(Collider other){
		if(other.gameObject.layer == 8){
			//设置轨道状态转换
			if(DataManager.Instance._runType == PlayManager.runing.three){
				DataManager.Instance._runType = PlayManager.runing.two;
			}
			else{
				DataManager.Instance._runType = PlayManager.runing.three;
			}
		}
		else{
			//将游戏元素移出范围外
			other.gameObject.transform.position = new Vector3(99,99,99);
		}
	}
}
