/*
 * Bobs the object vertically around its start position by sin(elapsed × Frequency) × Amplitude /
 * 2. With the default Amplitude 10, it moves between 5 below and 5 above.
 */
using UnityEngine;

public class OscillateInPosition : MonoBehaviour
{
    public float Frequency = 1f;
    public float Amplitude = 10f;
    private Vector3 OriginalPosition;
    private float initTime ;

    void Start()
    {
        OriginalPosition = transform.position;
        initTime = Time.time;
    }

    void Update()
    {
        transform.position = new Vector3 (OriginalPosition.x, OriginalPosition.y + (Mathf.Sin((Time.time - initTime) * Frequency) * Amplitude / 2), OriginalPosition.z);      
    }
}
