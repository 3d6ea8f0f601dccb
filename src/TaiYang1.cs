/*
 * Moves the object toward taiYangPoint at 2 units per second, facing it, with the fire effect on;
 * within 0.3 units it stops and swaps to the arrival effect. After each enable, the first Update
 * resets the local start position and both effects.
 */
using UnityEngine;

public class TaiYang1 : MonoBehaviour
{
    public Vector3 startPoint;
    public GameObject taiYangPoint;
    public GameObject taiYangEffect;
    public GameObject taiYangEffectHuo;
    bool IsStart = true;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (IsStart)
        {
            myStart();
            IsStart = false;
        }

        // For example, starting 6 units away, arrival takes about (6 − 0.3) / 2 = 2.85 seconds.
        if (Vector3.Distance(this.transform.position, taiYangPoint.transform.position) > 0.3f)
        {

            this.transform.LookAt(taiYangPoint.transform.position);
            this.transform.Translate(Vector3.forward * Time.deltaTime * 2.0f, Space.Self);
        }
        else
        {
            taiYangEffect.SetActive(true);
            taiYangEffectHuo.SetActive(false);
        }

    }

    void OnDisable()
    {
        IsStart = true;
    }
    void myStart()
    {
        this.transform.localPosition = startPoint;

        taiYangEffect.SetActive(false);
        taiYangEffectHuo.SetActive(true);
    }
}
