/*
 * Unparents all of this object's children once, when it wakes.
 */
using UnityEngine;
using My;

public class DetachChildrenObject : MonoBehaviour
{
    void Awake()
    {
        transform.DetachChildren();
    }
}
