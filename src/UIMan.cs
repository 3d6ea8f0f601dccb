/*
 * Runs the in-game HUD. Start caches the Text components and wires each button to a handler.
 * TimeStart launches a coroutine that shows DataManager.score and the elapsed time every frame. It
 * opens ui2017 during the twentieth second and opens the end panel with the final score once count
 * reaches 3. Pausing and resuming flip DataManager.isPlay2, which gates Manager's map scrolling.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class UIMan : MonoBehaviour {
	public GameObject EndUI;
	public GameObject StopUI;
	//返回按钮
	public GameObject renturnButton;
	//第二界面返回按钮
	public GameObject renturnButton2;
	//分享按钮
	public GameObject shareButton;
	//弹出2017速成的Image
	public GameObject ui2017;

	//开始 暂停按钮
	public GameObject stopButton;
	public GameObject startButton;
	//声音图标
	public GameObject musicButton;
	public GameObject musicButton2;
	//黑色AudioSource
	public GameObject blackAudio;
	//显示剩余秒
	public GameObject TimeNum;
	//显示分数
	public GameObject FenshuNum;
	//显示玩家的分数
	public RestXiaoJi restXiaoJi;
	//黑色AudioSource
	private AudioSource audiosoure;
	//引用Communication
	private Communication comm;

	//记录时间
	private DateTime DT;
	private int DT_Minute;
	private int DT_Second;
	private DateTime DT2;
	private int DT_Minute2;
	private int DT_Second2;

	//Text显示时间
	private Text timeText;
	//Text显示分数
	private Text scoreText;
	//Text显示游戏结束玩家的分数
	private Text overScoreText;

	private GameObject pic;

	private void Awake(){
	}
	private void Start(){
		// Found by object name; ShareButtonDown calls its TakePicture component.
		pic = GameObject.Find("Takepicture");
		//赋值给audiosoure
		audiosoure = blackAudio.GetComponent<AudioSource>();
		//获取Text
		timeText = TimeNum.transform.FindChild("timeText").GetComponent<Text>();
		//获取Text
		scoreText = FenshuNum.transform.FindChild("scoreText").GetComponent<Text>();
		//获取
		overScoreText = EndUI.transform.FindChild("scroeText").GetComponent<Text>();

		//监听点击事件
		musicButton.GetComponent<Button>().onClick.AddListener(() =>{
			//播放声音
			MusicButton(musicButton);
		});
		//监听点击事件
		musicButton2.GetComponent<Button>().onClick.AddListener(() =>{
			//暂停声音
			MusicButton(musicButton2);
		});
		//监听点击事件
		startButton.GetComponent<Button>().onClick.AddListener(() =>{
			//开始游戏
			StartButton(startButton);
		});
		//监听点击事件
		stopButton.GetComponent<Button>().onClick.AddListener(() =>{
			//暂停游戏
			StopButton(renturnButton);
		});
		//监听点击事件
		renturnButton.GetComponent<Button>().onClick.AddListener(() =>{
			//关闭结束面版
			RenturnButtonDown(renturnButton);
		});
		//监听点击事件
		renturnButton2.GetComponent<Button>().onClick.AddListener(() =>{
			//关闭结束面版
			RenturnButtonDown(renturnButton2);
		});
		//监听点击事件
		shareButton.GetComponent<Button>().onClick.AddListener(() =>{
			ShareButtonDown(shareButton);
		});
		//赋值给Communication
		comm = GameObject.Find("Manager/Communication").GetComponent<Communication>();
	}
	/// <summary>
	/// Looks up RestXiaoJi by object name on every enable, replacing any value set in the
	/// inspector.
	/// </summary>
	private void OnEnable(){
		//赋值给玩家分数
		restXiaoJi = GameObject.Find("XiaoJiKuPao").GetComponent<RestXiaoJi>();
	}
	public void TimeStart(){
		//开启协程
		StartCoroutine(ITimeStart());
	}
	private IEnumerator ITimeStart(){
		//获取现在时间
		DT = DateTime.Now;
		DT_Minute = DT.Minute;
		DT_Second = DT.Second;
		//执行下一句代码
		yield return null;
		// Loops until count reaches 3, then opens EndUI, copies the score text into it and ends.
		// Elapsed time comes from the wall clock, not game time, so pausing does not stop it.
		while(true){
			//赋值给Text scroe
			scoreText.text = DataManager.Instance.score.ToString();
			//如果游戏次数大于3次
			if(DataManager.Instance.count >= 3){
				//开启游戏结束面板
				EndUI.SetActive(true);
				//赋值给显示游戏结束的Text
				overScoreText.text = scoreText.text;
				//结束协程
				yield break;	
			}
			//执行下一帧
			yield return new WaitForEndOfFrame();
			//获取现在时间
			DT2 = DateTime.Now;
			//获取游戏的分钟数
			DT_Minute2 = DT2.Minute - DT_Minute;
			//获取游戏的秒数
			DT_Second2 = DT2.Second - DT.Second;
			//如果游戏秒少于0
			if(DT_Second2 < 0){
				//找到分钟数
				DT_Minute2 --;
				//找到秒数
				DT_Second2 += 60;
			}
			//跨过整点时补回分钟数
			if(DT_Minute2 < 0){
				// Only the minute and second fields are compared. Started at 10:58:45 and now at
				// 11:00:10, minutes give 0 - 58 = -58 and seconds give 10 - 45 = -35. Borrowing
				// makes the seconds 25 and the minutes -59, which then wrap to 1, shown as "1:25".
				DT_Minute2 += 60;
			}
			//如果游戏分钟数为0
			if(DT_Minute2 == 0){
				//赋值给Text秒
				timeText.text = DT_Second2.ToString();
			}
			else{
				//将分数和秒数都写进了
				timeText.text = DT_Minute2.ToString()+":"+DT_Second2.ToString("00");
			}
			//订单如果是20秒
			if(DT_Minute2 == 0 && DT_Second2 == 20){
				//打印秒数
				Debug.Log(DT_Minute2+","+DT_Second2);
				//开启速成面板
				ui2017.SetActive(true);
			}
		}
	}
	//音乐按钮点击事件
	public void MusicButton(GameObject btn){
		//开启暂停声音的按钮显示
		if(musicButton.activeSelf){
			// Whether musicButton is showing decides the direction. If it shows, sound stops and
			// musicButton2 takes its place; otherwise sound plays and the two swap back.
			musicButton.SetActive(false);
			musicButton2.SetActive(true);
			audiosoure.Stop();
		}
		else{
			//开启播放声音的按钮显示
			audiosoure.Play();
			musicButton.SetActive(true);
			musicButton2.SetActive(false);
		}
	}
	//结束面版的按钮点击事件
	public void RenturnButtonDown(GameObject btn){
		Debug.Log("renturn");
		//关闭该面板
		EndUI.SetActive(false);
		//场景归零
		restXiaoJi.RestScene();
	}
	//暂停按钮点击事件
	public void StopButton(GameObject btn){
		//开启暂停面板
		StopUI.SetActive(true);
		//现在是暂停状态
		DataManager.Instance.isPlay2 = false;
	}
	//继续游戏按钮点击事件
	public void StartButton(GameObject btn){
		// Resuming hides the pause panel and sets isPlay2, so Manager.Update scrolls the map
		// again.
		Debug.Log(1);
		//关闭暂停界面
		StopUI.SetActive(false);
		//现在是继续游戏状态
		DataManager.Instance.isPlay2 = true;
	}
	//获取分享按钮点击事件
	public void ShareButtonDown(GameObject btn){
		//调用截图代码
		pic.GetComponent<TakePicture>().FenxiangTakePhto();
	}
}
