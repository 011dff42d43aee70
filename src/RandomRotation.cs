/*
 * Spins the object about Y while a random flag is on and re-flips that flag after each full turn's
 * worth of time. While the object spins, its wheels turn and its smoke emitters are on.
 */
using UnityEngine;

public class RandomRotation : MonoBehaviour 
{
    public ParticleSystem wheelSmokeLeft;
    public ParticleSystem wheelSmokeRight;
    public Transform[] frontWheels;
    public Transform[] rearWheels;

    public float vehicleRotationSpeed = 90.0f;
	public float frontWheelsRotationSpeed = 90.0f;
	public float rearWheelsRotationSpeed = 360.0f;

	private bool rotating;

	private void Start () 
	{
    	ChangeRotation();
	}
	
    private void Update () 
    {
    	if (rotating)
    	{
    		transform.Rotate( new Vector3(0, vehicleRotationSpeed * Time.deltaTime, 0));
            
            RotateWheels();
    	}
    }

    private void ChangeRotation()
    {
    	// The integer overload of Random.Range excludes the upper bound, so the result is 0 or 1
    	// with equal chance.
    	rotating = (Random.Range(0, 2) == 0) ? false : true;
        
        ActivateSmokeEmissionIfNeeded();
    	
    	// call to this method many times depends of the speed
    	Invoke("ChangeRotation", 360 / Mathf.Abs(vehicleRotationSpeed));
    }
    
    private void ActivateSmokeEmissionIfNeeded()
    {
        if (wheelSmokeLeft)
        {
    	    wheelSmokeLeft.enableEmission = rotating;
        }
        if (wheelSmokeRight)
        {
            wheelSmokeRight.enableEmission = rotating;
        }
    }
    
    private void RotateWheels()
    {
        foreach(Transform frontWheel in frontWheels)
        {
            // The dot product is signed by which side of the body the wheel sits on, so opposite
            // front wheels turn in opposite senses, scaled by their offset.
            float DotProduct = Vector3.Dot(frontWheel.transform.position - transform.position, frontWheel.transform.right);  
            frontWheel.Rotate(new Vector3(frontWheelsRotationSpeed * DotProduct * Time.deltaTime, 0.0f, 0.0f));
        }
        
        foreach(Transform rearWheel in rearWheels)
        {
            rearWheel.Rotate(new Vector3(rearWheelsRotationSpeed * Time.deltaTime, 0.0f, 0.0f));
        }
    }
}
