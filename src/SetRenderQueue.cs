using UnityEngine;
using System.Collections;

/// <summary>
/// Overrides the draw order of this object's material instance once, when it starts.
/// </summary>
public class SetRenderQueue : MonoBehaviour
{
    public int Queue = 0;

    // Use this for initialization
    void Start()
    {
        //Get Renderer
        Renderer _MPRenderer = GetComponent<Renderer>();
        Debug.Log(_MPRenderer.material.renderQueue);
        //Set render queue
        _MPRenderer.material.renderQueue = Queue;
    }


    // Update is called once per frame
    void Update()
    {
    }
}
