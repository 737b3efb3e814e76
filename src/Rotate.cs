/*
 * Turns the object one degree about z each frame, so its speed tracks frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class Rotate : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        transform.Rotate(0f, 0f, 1f);
    }

    public virtual void Main()
    {
    }
}
