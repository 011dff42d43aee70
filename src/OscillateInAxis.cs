/*
 * Swings the object about its starting yaw. Each frame the Y angle is the start plus sin(elapsed ×
 * Frequency) × Angle / 2, so Angle 90 sweeps from −45 to +45 degrees.
 */
using UnityEngine;

public class OscillateInAxis : MonoBehaviour
{
    public float Frequency = 1f;
    public float Angle = 90f;
    private Quaternion OriginalRotation;
    private float initTime ;

    void Start()
    {
        OriginalRotation = transform.rotation;
        initTime = Time.time;
    }

    void Update()
    {
        transform.rotation = Quaternion.Euler (OriginalRotation.eulerAngles.x, OriginalRotation.eulerAngles.y + (Mathf.Sin((Time.time - initTime) * Frequency) * Angle / 2), OriginalRotation.eulerAngles.z);      
    }
}
