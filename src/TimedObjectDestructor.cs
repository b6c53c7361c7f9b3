/*
 * Destroys its GameObject timeOut seconds after Awake, first detaching the children when
 * detachChildren is set so they are not destroyed with it.
 */
using UnityEngine;

public class TimedObjectDestructor : MonoBehaviour
{

    public bool detachChildren = false;
    public float timeOut = 1.0f;

    void Awake()
    {
        Invoke("DestroyNow", timeOut);
    }

    void DestroyNow()
    {
        if (detachChildren)
        {
            transform.DetachChildren();
        }
        DestroyObject(gameObject);
    }
}
