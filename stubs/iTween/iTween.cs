// Stand-in for the iTween tweening library: MoveTo with "position", "islocal" and "speed" (units a
// second) moves the object there at a steady pace; Stop ends the object's tweens.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 target;
	bool local;
	float speed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.local = args.ContainsKey("islocal") && (bool)args["islocal"];
		t.target = (Vector3)args["position"];
		t.speed = System.Convert.ToSingle(args["speed"]);
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) Destroy(t);
	}

	void Update()
	{
		Vector3 now = local ? transform.localPosition : transform.position;
		Vector3 next = Vector3.MoveTowards(now, target, speed * Time.deltaTime);
		if (local) transform.localPosition = next; else transform.position = next;
		if (next == target) Destroy(this);
	}
}
