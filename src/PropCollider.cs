/*
 * Handles trigger hits from layer-8 objects. A prop removes its parent, adds a random score and
 * plays a sound. An obstacle stops the map, turns off the speed effect, removes its grandparent,
 * subtracts a random score and counts the hit.
 */
using UnityEngine;

public class PropCollider : MonoBehaviour {
	private AudioManager audio;
	private Manager manager;
	private void Start(){
		audio = GameObject.Find("blackaudio").GetComponent<AudioManager>();
		manager = GameObject.Find("GameManager/scale/map").GetComponent<Manager>();
	}
	//设置碰撞时的操作 当非碰撞物体碰到了就销毁自身 碰撞物体碰到了做不同情况的处理
	private void OnTriggerEnter(Collider other){
		//是道具碰到了角色
		if(this.tag == "prop" && other.gameObject.layer == 8){												
			Destroy(this.transform.parent.gameObject);				
			DataManager.Instance.score += RandomScore();
			audio.AudioProp();
		}
		//障碍物碰到了角色
		else if(this.tag == "obstacle" && other.gameObject.layer == 8){										
			// Turns off the speed effect.
			manager.SetSpeed(false);
			//销毁自身
			Destroy(this.transform.parent.parent.gameObject);											
			//暂停地图的移动
			DataManager.Instance.isPlay = false;
			//若玩家碰撞了3次游戏结束
			if(DataManager.Instance.count >= 2){
				// count is read before it is incremented, so the first two hits play the fall and
				// the third ends the game. That leaves count at 3 for UIMan's end check.
				GameOver();											
			}
			//玩家还有能力复活
			else{
				audio.AudioProp2();
				DataManager.Instance.chickenAim_now = "fall";
			}
			DataManager.Instance.score -= RandomScore();
			DataManager.Instance.count++;
		}
	}

	//生成随机数处理得分
	private int RandomScore(){		
		int count = Random.Range(0, 5);												

		switch(count){															
			case 0: return 66;
			case 1: return 88;
			case 2: return 100;
			case 3: return 200;
			case 4: return 500;
		}
		return 66;
	}
	//碰撞后游戏结束前的处理
	private void GameOver(){
		audio.AudioPropOver();
		//改变主角角色状态
		DataManager.Instance.chickenAim_now = "lost";		
		//游戏是否结束
		DataManager.Instance.isEnd = false;		
	}
}
