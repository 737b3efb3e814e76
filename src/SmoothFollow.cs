/*
 * Camera follow run in LateUpdate, after targets move in Update. Each frame it eases its yaw and
 * height toward the target's and sits distance units behind the target along that yaw, looking at
 * it.
 */
using System;
using UnityEngine;

[Serializable]
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance;
    public float height;
    public float heightDamping;
    public float rotationDamping;

    public SmoothFollow()
    {
        distance = 10f;
        height = 5f;
        heightDamping = 2f;
        rotationDamping = 3f;
    }

    public virtual void LateUpdate()
    {
        if (!target)
            return;
        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;
        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;
        float deltaTime = Time.deltaTime;
        // Damping times deltaTime is the fraction of the gap closed per frame: 3 times 0.02 is 6%.
        // LerpAngle takes the short way round 360.
        float rotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * deltaTime);
        float newHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * deltaTime);
        Quaternion currentRotation = Quaternion.Euler(0f, rotationAngle, 0f);
        Vector3 position = target.position - currentRotation * Vector3.forward * distance;
        position.y = newHeight;
        transform.position = position;
        transform.LookAt(target);
    }

    public virtual void Main()
    {
    }
}
