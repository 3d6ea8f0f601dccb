/*
 * Walks a character back to restPos. After mWaitTime seconds, if it is more than 5 units away, it
 * pauses the JiAnim cycle, triggers ToMove and heads straight for restPos at speed. Within 0.2
 * units it triggers ToIdle and restarts the wait. JiStopRestPos cancels a walk and restarts the
 * wait.
 */
using UnityEngine;

public class JiRestPos : MonoBehaviour {

    public GameObject restPos;

    public float mWaitTime = 10f;
    float waittimeS;

    Animator jiAnim;
    JiAnim jiAnimLunBo;

    bool isRest;

    public float speed = 1.5f;
	// Use this for initialization
	void Start ()
    {
        waittimeS = mWaitTime;
        jiAnim = gameObject.transform.GetChild(0).GetComponent<Animator>();
        jiAnimLunBo = gameObject.GetComponent<JiAnim>();
    }
	
	// Update is called once per frame
	void Update () {
        waittimeS -= Time.deltaTime;
        // While within 5 units the timer keeps running below zero, so the walk begins as soon as
        // the character strays past 5 units.
        if (waittimeS <= 0 && Vector3.Distance(transform.position, restPos.transform.position) > 5f && isRest == false)
        {
            isRest = true;
            jiAnimLunBo.StopJiAnimPlay();
            jiAnim.SetTrigger("ToMove");
        }
        if (isRest)
        {
            transform.LookAt(restPos.transform.position);
            transform.Translate(Vector3.forward * Time.deltaTime * speed, Space.Self);
            if(Vector3.Distance(transform.position,restPos.transform.position) < 0.2f)
            {
                isRest = false;
                waittimeS = mWaitTime;
                jiAnim.SetTrigger("ToIdle");
            }


        }


	}

    public void JiStopRestPos()
    {
        waittimeS = mWaitTime;
        isRest = false;
    }
}
