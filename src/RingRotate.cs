/*
 * Spins the object about its local z axis at rotateSpeed degrees per second, 5 by default.
 */
using System;
using UnityEngine;

[Serializable]
public class RingRotate : MonoBehaviour
{
    public float rotateSpeed;

    public RingRotate()
    {
        rotateSpeed = 5f;
    }

    public virtual void Update()
    {
        transform.Rotate(0f, 0f, rotateSpeed * Time.deltaTime);
    }

    public virtual void Main()
    {
    }
}
