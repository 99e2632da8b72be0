/*
 * In LateUpdate, after the tail has moved, places this object at the tail's position plus fixed
 * world-space offsets, at the tail's z, and copies its rotation.
 */
using UnityEngine;

public class TailStream : MonoBehaviour
{
    public GameObject tail;
    public float offsetX;
    public float offsetY;

    void LateUpdate()
    {
        transform.position = new Vector3(tail.transform.position.x + offsetX, tail.transform.position.y + offsetY, tail.transform.position.z);
    
        transform.rotation = tail.transform.rotation;
    }
}
