using UnityEngine;

public class WheelController : MonoBehaviour {

	public WheelCollider wheelColl;

	public enum WheelType{
		front,
		back
	}

	private bool isWorking = true;
	
	private float maxTorqueAcc;
	private float maxTorqueDec;
	private float maxTorqueBrake;

	private bool isGrounded;

	private Vector3 finalPosition;
	private float totalDistance;
	private float startTime;

	[HideInInspector]
	public Rigidbody wheelRigidBody;
	[HideInInspector]
	public SphereCollider sphereCollider;
	[HideInInspector]
	public RoadType currentGround;

	void Start () {
		GetWheelComponents();
	}

	/// <summary>
	/// The grounded flag is sampled in the physics step and read later through IsGrounded.
	/// </summary>
	void FixedUpdate(){

		isGrounded= wheelColl.isGrounded;
	}
	// Update is called once per frame
	void Update () {
		Quaternion quat;
		Vector3 pos;
		// The visible wheel copies the collider's simulated pose every frame.
		wheelColl.GetWorldPose(out pos,out quat);
	
		gameObject.transform.position = pos;
		gameObject.transform.rotation = quat;
		WheelPosition();

	}

	void WheelPosition(){
		RaycastHit hit = new RaycastHit();
		
		// The ray only tests layer 0 and reaches the wheel radius plus the suspension length, so
		// the road counts as ground only within the suspension range.
		int layerMask =1;
		bool isThereGround = Physics.Raycast(wheelColl.transform.position,-wheelColl.transform.up,out hit,wheelColl.radius + wheelColl.suspensionDistance,layerMask);
		if(isThereGround){
			currentGround =hit.transform.GetComponent<RoadType>();
		}else{
			currentGround = null;
		}
	}

	public void SetUpWheel(float _maxTorqueAcc, float _maxTorqueDecc, float _maxTorqueBrake, float _suspension){
		maxTorqueAcc = _maxTorqueAcc;
		maxTorqueDec = _maxTorqueDecc;
		maxTorqueBrake = _maxTorqueBrake;
		// Adds to the suspension already set on the collider, so calling this twice adds the extra
		// length twice.
		wheelColl.suspensionDistance+=_suspension;

	}
	public void Accelerate(float motor){
		if(isWorking)
		wheelColl.motorTorque = maxTorqueAcc * motor;
	}
	
	/// <summary>
	/// Passing true releases the brake without restoring motor torque.
	/// </summary>
	public void Braking(bool finishing){
		if(isWorking){
			if(!finishing){
				wheelColl.brakeTorque = maxTorqueBrake;
				wheelColl.motorTorque =0;
			}else{
				wheelColl.brakeTorque=0f;
			}
		}
	}
	
	public void Reverse(float motor){
		if(isWorking)
		wheelColl.motorTorque = maxTorqueDec * motor;
	}
	
	public void StopingMovement(){
		if(isWorking){
			wheelColl.brakeTorque = 0;
			wheelColl.motorTorque = 0;
		}
	}
	#region rotating wheels

	void GetWheelComponents(){
		
		Rigidbody rb = GetComponentInChildren<Rigidbody>();
		if (rb != null){
			wheelRigidBody = rb;
		}else{
			Debug.LogWarning("La rueda necesita un RigidBody");
		} 
		
		SphereCollider coll = GetComponentInChildren<SphereCollider>();
		if(coll != null){
			sphereCollider = coll;
		}else{
			Debug.LogWarning("La rueda necesita un Collider");
		}
	}
	
	/// <summary>
	/// This is one-way: the wheel stops simulating, detaches from the car and becomes a free
	/// rigidbody. It takes the car body's velocity at its position so it does not stop dead. The
	/// order matters because the parent is read before it is cleared, and a kinematic body ignores
	/// the velocity it is given.
	/// </summary>
	public void Break(){
		wheelColl.enabled = false;
		enabled = false;
		wheelRigidBody.isKinematic = false;
		wheelRigidBody.velocity=transform.parent.GetComponentInParent<Rigidbody>().GetPointVelocity(wheelRigidBody.position);
		transform.parent =null;
		wheelRigidBody.useGravity = true;
		wheelRigidBody.AddForce(-100*wheelColl.transform.up);
		sphereCollider.enabled = true;
	}
	#endregion

	public bool IsWheelWorking {
		get {
			return isWorking;
		}
		set {
			isWorking= value;
		}
	}

	public bool IsGrounded {
		get {
			return isGrounded;
		}
	}
}
