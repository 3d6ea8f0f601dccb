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
	/// Listeners are added on every enable without being removed, so after several enables one
	/// click runs the handler several times.
	/// </summary>
	void OnEnable()
	{
		chongBo.GetComponent<UnityEngine.UI.Button> ().onClick.AddListener (() => {
			restSiJi.RestScene();		
		});
		youXi.GetComponent<UnityEngine.UI.Button> ().onClick.AddListener (() => {
			restSiJi.StartPlayGame();		
		});
	}
}
