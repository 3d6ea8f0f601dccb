using UnityEngine;

/// <summary>
/// Plain singleton shared by all scripts. Fields are never reset here, so a new run starts with
/// whatever the last run left.
/// </summary>
public class DataManager : Singleton<DataManager>{
	//地图是二轨道还是三轨道
	public PlayManager.runing runType;			
	/// <summary>
	/// Target lane layout; PlayManager switches to it whenever it differs from runType, and
	/// RunningSet flips it.
	/// </summary>
	public PlayManager.runing _runType;			
	//分数
	public int score;							
	//主角的碰撞记录
	public int count;							
	//主角跑动是否暂停
	public bool isPlay;							
	//游戏是否暂停
	public bool isPlay2;						
	//是否跳跃状态
	public bool isJump;							
	//是否结束游戏
	public bool isEnd;							
	//判定活着或死亡
	public string chickenAim_now;	
}
