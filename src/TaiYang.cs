/*
 * After each enable, keeps the mesh and the effect hidden until a trigger collider enters, then
 * shows both; OnDisable re-arms the hiding for the next enable.
 */
using UnityEngine;

public class TaiYang : MonoBehaviour
{
    public GameObject effect;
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
    }

    void OnDisable()
    {
        IsStart = true;
    }
    void myStart()
    {
        gameObject.GetComponent<MeshRenderer>().enabled = false;

        effect.SetActive(false);
    }

    /// <summary>
    /// Fires for any collider that enters, since it applies no filtering.
    /// </summary>
    void OnTriggerEnter(Collider collision)
    {
        Debug.Log(collision);
        gameObject.GetComponent<MeshRenderer>().enabled = true;
        effect.SetActive(true);
    }
}
