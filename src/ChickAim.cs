/*
 * Drives the chicken's Animation from a shared animation name in DataManager: Update plays any
 * newly set name, and when a clip other than running ends, it switches the name back to running.
 */
using UnityEngine;

public class ChickAim : MonoBehaviour {
	string aim_now;
	Animation aim;

	// Use this for initialization
	void Start () {
		aim = transform.GetComponent<Animation> ();
		Singleton<DataManager>.Instance.chickenAim_now = "idle";
		aim_now = string.Empty;

		foreach(AnimationState animStat in aim){
			if(animStat.name == "jump") {
				animStat.speed = 0.4f;
			}
			else {
				animStat.speed = 1.5f;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {

		if (aim_now != Singleton<DataManager>.Instance.chickenAim_now) {
						aim_now = Singleton<DataManager>.Instance.chickenAim_now;
						aim.Play (aim_now, PlayMode.StopAll);
				}

		if (aim_now != "running") {
			if (!aim.isPlaying){
				if(aim_now == "fall"){
					Singleton<DataManager>.Instance.isPlay = true;
				}
				else if(aim_now == "lost"){
					return;
				}
				Singleton<DataManager>.Instance.chickenAim_now = "running";
			}
		}
	}

	void JumpGo() {
		Singleton<DataManager>.Instance.isJump = true;
	}
}
