/*
 * Flies a rigidbody craft from touch and tilt. Update turns the height of each new touch into a
 * 0-to-1 throttle and moves a speed marker to it. FixedUpdate pushes forward by throttle times
 * forwardForce, shifts position on strong tilt and blends rotation toward angles built from the
 * tilt.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayersControls3 : MonoBehaviour
{
    public GameObject explosion;
    public float turnSpeed;
    public float maxTurnLean;
    public float maxTilt;
    public float sensitivity;
    public float forwardForce;
    public Transform guiSpeedElement;
    private float normalizedSpeed;
    private Vector3 euler;
    /// <summary>
    /// Static, so one flag is shared by all instances; touches are read only while it is true.
    /// </summary>
    [NonSerialized]
    public static bool start;

    public PlayersControls3()
    {
        turnSpeed = 10f;
        maxTurnLean = 50f;
        maxTilt = 50f;
        sensitivity = 10f;
        forwardForce = 30f;
        normalizedSpeed = 0.2f;
        euler = new Vector3(1f, 1f, 1f);
    }

    public virtual void Awake()
    {
        start = true;
    }

    public virtual void Update()
    {
        if (start)
        {
            int index = 0;
            Touch[] touches = Input.touches;
            int length = touches.Length;
            while (index < length)
            {
                if (touches[index].phase == TouchPhase.Began)
                {
                    // Screen fraction: a touch at y 540 on a 1080-pixel-high screen gives 0.5. If
                    // several touches begin in one frame, the last one wins.
                    normalizedSpeed = touches[index].position.y / Screen.height;
                    guiSpeedElement.position = new Vector3(0f, normalizedSpeed, 0f);
                }
                index = index + 1;
            }
        }
    }

    public virtual void FixedUpdate()
    {
        this.rigidbody.AddRelativeForce(0f, 0f, normalizedSpeed * forwardForce);
        Vector3 acceleration = Input.acceleration;
        // Tilt above 0.1 moves x up by 0.09, below -0.1 moves it down by 0.09, and anything
        // between leaves x as it is; y below works the same way with 0.05 steps.
        if (Input.acceleration.x <= 0.1f)
        {
            if (Input.acceleration.x >= -0.1f)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
            }
            else
            {
                transform.position = new Vector3(transform.position.x - 0.09f, transform.position.y, transform.position.z);
            }
        }
        else
        {
            transform.position = new Vector3(transform.position.x + 0.09f, transform.position.y, transform.position.z);
        }
        if (Input.acceleration.y <= 0.1f)
        {
            if (Input.acceleration.y >= -0.1f)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
            }
            else
            {
                transform.position = new Vector3(transform.position.x, transform.position.y - 0.05f, transform.position.z);
            }
        }
        else
        {
            transform.position = new Vector3(transform.position.x, transform.position.y + 0.05f, transform.position.z);
        }
        // Yaw keeps adding up: a tilt x of 0.5 adds 0.45 degrees each step. Roll and pitch instead
        // ease 20% toward targets, e.g. tilt x 0.5 aims roll at -25.
        euler.y = euler.y + acceleration.x * 0.9f;
        euler.z = Mathf.Lerp(euler.z, -acceleration.x * maxTurnLean, 0.2f);
        euler.x = Mathf.Lerp(euler.x, acceleration.y * maxTilt, 0.2f);
        Quaternion targetRotation = Quaternion.Euler(euler);
        // Quaternion.Lerp clamps its fraction to 1, so a sensitivity of 10 sets the rotation
        // straight to the target.
        transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, sensitivity);
    }

    public virtual void Main()
    {
    }
}
