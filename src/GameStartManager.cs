using UnityEngine;

public class GameStartManager : MonoBehaviour {
	UIMan data;

	// Use this for initialization
	void Start () {
	data = transform.parent.GetComponent<UIMan> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// When the ready countdown ends, this starts play, the spurt animation and the timer.
	/// </summary>
	void ReadyGoOver() {
		Singleton<DataManager>.Instance.isPlay = true;
		Singleton<DataManager>.Instance.chickenAim_now = "spurt";
		data.TimeStart ();
	}
}
