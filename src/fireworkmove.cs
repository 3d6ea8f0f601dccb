/*
 * Moves the object in a straight line from where it stood at Start toward endMarker at speed units
 * a second, lerping by distance covered over total distance; Lerp clamps at 1, so it stops there.
 */
using UnityEngine;

/// <summary>
/// 让烟花或鞭炮从出发的位置飞向endMarker
/// </summary>
public class fireworkmove : MonoBehaviour {
	public Vector3 endMarker;
	public float speed = 10f;
	private Vector3 startMarker;
	private float startTime;
	private float journeyLength;

	void Start () {
		startMarker = transform.position;
		startTime = Time.time;
		journeyLength = Vector3.Distance (startMarker, endMarker);
	}

	void Update () {
		float distCovered = (Time.time - startTime) * speed;
		transform.position = Vector3.Lerp (startMarker, endMarker, distCovered / journeyLength);
	}
}
