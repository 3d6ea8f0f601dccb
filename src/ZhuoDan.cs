/*
 * Keeps the hengFu, taiYang and mUI objects hidden when the component starts, is enabled, and on
 * its first Update after each enable. The private methods then show those objects, play the
 * paiChiBang clip, or swap chuChang, muJi and xiaoJi for zhuoDan; none of them is called from the
 * shown code.
 */
using UnityEngine;

public class ZhuoDan : MonoBehaviour {
	
	public GameObject chuChang;
	public GameObject zhuoDan;
	public GameObject taiYang;
	public GameObject hengFu;
	public GameObject muJi;
	public GameObject xiaoJi;
	public GameObject mUI;
	public AudioClip paiChiBang;
	public AudioSource audioXiaoJi;

	/// <summary>
	/// Lets Update run myStart once; OnDisable sets it back so the next enable repeats it.
	/// </summary>
	private bool isStart = true;
	// Use this for initialization
	void Start () {
		hengFu.SetActive(false);
		taiYang.SetActive(false);
		mUI.SetActive(false);
	}

	void OnEnable(){
		hengFu.SetActive(false);
		taiYang.SetActive(false);
		mUI.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if(isStart){
			myStart();
			isStart = false;
		}
	}

	void myStart() {
		hengFu.SetActive(false);
		taiYang.SetActive(false);
		mUI.SetActive(false);
	}

	void OnDisable() {
		isStart = true;
	}

	private void HengFu() {
		hengFu.SetActive(true);
	}
	private void Zhi2017(){
	}

	private void TaiYang() {
		taiYang.SetActive(true);
	}
	private void TeXiao(){
	}


	
	private void PaiChiBangAudio(){
		// Plays on this object's own AudioSource, not on audioXiaoJi.
		gameObject.GetComponent<AudioSource>().clip = paiChiBang;
		gameObject.GetComponent<AudioSource>().Play();
	}
	
	private void ZhuanHuan() {
		zhuoDan.SetActive(true);
		chuChang.SetActive(false);
		muJi.SetActive(false);
		xiaoJi.SetActive(false);
		// Clears the clip as well as stopping it, so a later Play has nothing to play until a clip
		// is set.
		audioXiaoJi.clip = null;
		audioXiaoJi.Stop();
	}

	private void AplhaAnim() {
		mUI.SetActive(true);
		taiYang.SetActive(false);
	}
}
