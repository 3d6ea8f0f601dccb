/*
 * Runs a two-sided video board under an AR target, with one VideoPlayerBehaviour1 child on the
 * front and one on the back. Update eases a click-started flip, keeps the board and a light
 * upright for the current camera, and shows video1's download progress. Once both downloads
 * finish, it readies both players and plays video1 one time. The parity of mun picks the face that
 * plays, and OnDisable resets it to even.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyAR;

public class Click : MonoBehaviour {

	[HideInInspector]
	public int mun=0;
	private ScreenOrientation state;
	private string ParentName;
	private VideoPlayerBehaviour1 video1;
	private VideoPlayerBehaviour1 video2;
	private bool PlayOnce=false;
	private Transform jindu;
	public bool ShowUI=false;
	private bool playReady=false;
	/// <summary>
	/// 999 means no flip is in progress; any other value is the target z angle in degrees.
	/// </summary>
	private float targetRotatZ=999;
	public float RotatSpeed=10f;  //电影板翻转速度
	public float Portrait=-3.81f;  //竖屏电影板y轴偏移
	public float Landscape=0.56f;  //横屏电影板y轴偏移
	private CameraControl cameracontrol;
	
	void Start () {
		ParentName=transform.parent.name;
		transform.GetChild (0).name=ParentName+"1"; //设置第1个子物体名称
		transform.GetChild (1).name=ParentName+"2"; //设置第2个子物体名称
		video1=transform.GetChild (0).GetComponent<VideoPlayerBehaviour1>(); //获取第1个子物体下的VideoPlayerBehaviour1脚本实例
		video2=transform.GetChild (1).GetComponent<VideoPlayerBehaviour1>();  //获取第2个子物体下的VideoPlayerBehaviour1脚本实例
		// The progress Text is the first grandchild of UIManager/UI1, and its parent is the panel
		// that gets shown or hidden.
		jindu=GameObject.Find("UIManager/UI1").transform.GetChild(0).GetChild (0) ;
		if(jindu==null)
			Debug.Log("--------------------------------------------");
		jindu.transform.parent.gameObject.SetActive(ShowUI);
		SetState(Screen.orientation);  //获取手机当前方向,并显示合适的电影板y轴偏移
		cameracontrol=CameraControl.GetInstance();
	}

	void Update () {
		if (targetRotatZ!=999) {  //插值翻转
			Quaternion targetRotation=Quaternion.Euler(0,0,targetRotatZ);
			transform.localRotation=Quaternion.Lerp(transform.localRotation,targetRotation,RotatSpeed*Time.deltaTime);	
			// This compares the absolute quaternion z components, not the angles. For a target of
			// -180, z is -1, so the flip snaps and plays once |z| reaches 0.9.
			if((Mathf.Abs(targetRotation.z)>Mathf.Abs(transform.localRotation.z)&&Mathf.Abs(targetRotation.z)-Mathf.Abs(transform.localRotation.z)<=0.1f)||(Mathf.Abs(targetRotation.z)<Mathf.Abs(transform.localRotation.z)&&Mathf.Abs(transform.localRotation.z)-Mathf.Abs(targetRotation.z)<=0.1f)){  //判断是否翻转完成
				transform.localRotation=targetRotation;
				targetRotatZ=999;
				PlayVideo();
			}		
		}

		// The front camera (0) keeps the y scale and the light's x rotation negative, and the rear
		// camera (1) keeps both positive.
		if(cameracontrol.BackCamera==0)  //根据前后置摄像头切换调整导致倒立的电影板正过来
		{
			if(transform.localScale.y>0)
				transform.localScale=new Vector3(transform.localScale.x,-1*transform.localScale.y,transform.localScale.z);
			if(cameracontrol.light.transform.localRotation.x>0)
				cameracontrol.light.transform.localRotation=new Quaternion(-1*cameracontrol.light.transform.localRotation.x,cameracontrol.light.transform.localRotation.y,cameracontrol.light.transform.localRotation.z,cameracontrol.light.transform.localRotation.w);
			
		}else if(cameracontrol.BackCamera==1)
		{
			if(transform.localScale.y<0)
				transform.localScale=new Vector3(transform.localScale.x,-1*transform.localScale.y,transform.localScale.z);
			if(cameracontrol.light.transform.localRotation.x<0)
				cameracontrol.light.transform.localRotation=new Quaternion(-1*cameracontrol.light.transform.localRotation.x,cameracontrol.light.transform.localRotation.y,cameracontrol.light.transform.localRotation.z,cameracontrol.light.transform.localRotation.w);
		}


		if (video1.www!=null && !video1.www.isDone) {   //用于更新视频下载进度
			if(!ShowUI)
			{
				jindu.transform.parent.gameObject.SetActive(true);
				ShowUI=true;
			}

			// Progress runs from 0 to 1, so 0.437 shows as 43%.
			int pro=(int)(video1.www.progress*100);
			jindu.GetComponent<Text> ().text = pro.ToString () + "%";	
		}

		// This runs only while the panel is shown, so playReady is set only after progress was
		// displayed.
		if (video1.DownOk && video2.DownOk && ShowUI) {   //两个视频都下载完成
			ShowUI=false;
			jindu.transform.parent.gameObject.SetActive(false);
			playReady=true;
			video1.PlayReady();
			video2.PlayReady();
			Debug.Log("easyar:PlayReadyAll+++++"+"jindu.active=false");

		}  

		SetState(Screen.orientation);  //获取手机当前方向

		// PlayOnce is never reset, so autoplay happens once per component and only on the front
		// face.
		if (mun==0 && !PlayOnce &&video1.isPlay && playReady) {  //使视频只播放一次，用于扫描到图片后视频第一次显示
			video1.Play();
			PlayOnce=true;
			Debug.Log("easyar:PlayStart");
		}
	}

	void OnDisable()
	{

		video1.Pause();  //暂停视频，用于切换扫描图片场景后
		video2.Pause();  //一样
		// Only an odd count is bumped, so a rescan starts on the front with video1.
		if(mun%2!=0)  //为了再次扫描到图片后，让电影板的初始朝向始终一致
		{
			mun++;  
			transform.localRotation=Quaternion.Euler (0,0,0); //恢复扫图片得到的旋转角度，使其在扫图片要进入扫视频前朝向正确
		}
			

	}
	void PlayVideo()  //控制视频播放
	{
		if (mun%2==0) {
			video1.Play();		
		} else {
			video2.Play();		
		}
	}

	void OnMouseDown()  //电影板翻转
	{
		// Flips are ignored until the first autoplay. Both players pause here, and Update plays
		// the new face when the flip completes.
		if(!PlayOnce)
			return;
		mun++;	
		if(mun%2==0)
		{
			targetRotatZ=0;		
		}else
			targetRotatZ=-180;
		video1.Pause();  
		video2.Pause();		
		Debug.Log("easyar:+++++"+mun+"+++"+targetRotatZ);

	}

	void SetState(ScreenOrientation s) {  //判断手机当前方向，并显示合适的电影板y轴偏移
		// Position changes only when the orientation changes; other orientations such as
		// PortraitUpsideDown leave it as it is.
		if (state == s)
			return;
		state = s;
		if (state == ScreenOrientation.Portrait) {
			transform.localPosition =new Vector3(transform.localPosition.x,Portrait,transform.localPosition.z);
		}else if(state == ScreenOrientation.LandscapeLeft||state == ScreenOrientation.LandscapeRight){
			transform.localPosition = new Vector3(transform.localPosition.x,Landscape,transform.localPosition.z);
		}

	}


}
