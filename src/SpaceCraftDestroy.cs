/*
 * Every method has an empty body, so this component adds no behaviour to its object.
 */
using System;
using UnityEngine;

[Serializable]
public class SpaceCraftDestroy : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnCollisionEnter(Collision theCollision)
    {
    }

    public virtual void Main()
    {
    }
}
