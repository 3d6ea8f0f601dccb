/*
 * Spins the object about its Y axis at 10 degrees per second while pulsing its material alpha
 * between 0 and 1, and deactivates seltParent 3 seconds after each enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlaneRotation : MonoBehaviour
{

    public GameObject seltParent;
    public float waitTime;
    #region 田字格参数
    float alpha;
    Color color;
    bool mLoop;
    #endregion



    // Use this for initialization
    void Start()
    {
        // Sets the fade rate in alpha per second, so each full fade up or down takes waitTime
        // seconds; for example, waitTime 2 gives 0.5 per second.
        alpha = 1 / waitTime;
        color = Color.white;
        color.a = 0;


    }
    void OnEnable()
    {
        StartCoroutine(WaitDisable());
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(new Vector3(0, 10 * Time.deltaTime, 0));
        if (mLoop)
        {
            color.a = color.a - alpha * Time.deltaTime;

            if (color.a <= 0)
            {

                mLoop = false;

            }
        }
        else
        {
            color.a = color.a + alpha * Time.deltaTime;

            if (color.a >= 1)
            {

                mLoop = true;
            }
        }

        this.gameObject.GetComponent<Renderer>().material.color = color;
    }

    IEnumerator WaitDisable()
    {
        yield return new WaitForSeconds(3.0f);

        seltParent.SetActive(false);
    }
}
