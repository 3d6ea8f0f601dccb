using UnityEngine;

public class zhuanquan : MonoBehaviour {
	public Sprite[] tex;
	private int i=0;
	private float delta=0;
	private float time=.12f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		delta += Time.deltaTime;
		// One sprite per 0.12 s; resetting delta to zero drops the overshoot.
		if (delta> time){
			GetComponent<UnityEngine.UI.Image>().sprite =tex[i++];
			delta=0f;
		}
		// Wraps after the last sprite; an empty tex array throws at the assignment above.
		if(i>=tex.Length)
		{
			i=0;
		}

	}
	public void OnEnable(){
		// Each time it is shown, it restarts from the first sprite.
		i = 0;
	}
}
