/*
 * Calling over deactivates the GameObject this component is on.
 */
using UnityEngine;

public class aimover : MonoBehaviour {

    public void over()
    {
        gameObject.SetActive(false);
    }
}
