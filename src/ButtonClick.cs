using UnityEngine;

public class ButtonClick : MonoBehaviour {
	// Use this for initialization
	public RestXiaoJi restSiJi;
	public GameObject chongBo;
	public GameObject youXi;
	void Start () {
		// Needs an object named "SiJiRoot" with a RestXiaoJi component.
		restSiJi = GameObject.Find ("SiJiRoot").GetComponent<RestXiaoJi> ();

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Listeners are set again on every enable, so one click runs each handler once.
	/// </summary>
	void OnEnable()
	{
		chongBo.GetComponent<UnityEngine.UI.Button> ().onClick.RemoveAllListeners ();
		chongBo.GetComponent<UnityEngine.UI.Button> ().onClick.AddListener (() => {
			restSiJi.RestScene();		
		});
		youXi.GetComponent<UnityEngine.UI.Button> ().onClick.RemoveAllListeners ();
		youXi.GetComponent<UnityEngine.UI.Button> ().onClick.AddListener (() => {
			restSiJi.StartPlayGame();		
		});
	}
}
