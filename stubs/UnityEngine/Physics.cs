// Stand-in for the Unity engine's physics components: Rigidbody keeps velocity, angular velocity,
// mass and centre of mass, and AddForce/AddTorque change them by the ForceMode's rule; a kinematic
// body ignores forces and a velocity set on it, as in the engine; nothing is integrated, collided
// or pulled by gravity (the host places objects). Physics.Raycast tests box colliders; a
// WheelCollider is grounded while ground lies within radius + suspensionDistance below.
using System;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force,
		Acceleration,
		Impulse,
		VelocityChange
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32
	}

	public class Rigidbody : Component
	{
		Vector3 linearVelocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public Vector3 centerOfMass;
		public float maxAngularVelocity = 7f;
		public RigidbodyConstraints constraints;
		public bool isKinematic;
		public bool useGravity = true;

		public Vector3 position { get { return transform.position; } }

		public Vector3 velocity {
			get { return linearVelocity; }
			set {
				if (!isKinematic) {
					linearVelocity = value;
				}
			}
		}

		static Vector3 Change (Vector3 amount, ForceMode mode, float mass)
		{
			switch (mode) {
			case ForceMode.Force: return amount * (Time.fixedDeltaTime / mass);
			case ForceMode.Acceleration: return amount * Time.fixedDeltaTime;
			case ForceMode.Impulse: return amount / mass;
			default: return amount;
			}
		}

		public void AddForce (Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (!isKinematic) {
				velocity += Change (force, mode, mass);
			}
		}

		// sin tensor de inercia: el par cambia la velocidad angular como una fuerza la lineal
		public void AddTorque (Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			if (!isKinematic) {
				angularVelocity = Vector3.ClampMagnitude (angularVelocity + Change (torque, mode, mass), maxAngularVelocity);
			}
		}

		public Vector3 GetPointVelocity (Vector3 worldPoint)
		{
			return velocity + Vector3.Cross (angularVelocity, worldPoint - position);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3 (1, 1, 1);
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class WheelCollider : Collider
	{
		public float radius = 0.5f;
		public float suspensionDistance = 0.3f;
		public float motorTorque;
		public float brakeTorque;

		public bool isGrounded {
			get {
				RaycastHit hit;
				return enabled && Physics.Raycast (transform.position, -transform.up, out hit, radius + suspensionDistance, ~0);
			}
		}

		public void GetWorldPose (out Vector3 pos, out Quaternion quat)
		{
			pos = transform.position;
			quat = transform.rotation;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;

		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			Vector3 dir = direction.normalized;
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider> ().Where (b => b.enabled && (layerMask & 1 << b.gameObject.layer) != 0)) {
				// el rayo en el espacio de la caja: prueba de planos en cada eje
				Quaternion inv = Quaternion.Inverse (box.transform.rotation);
				Vector3 o = inv * (origin - box.transform.position) - box.center;
				Vector3 d = inv * dir;
				float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { box.size.x / 2, box.size.y / 2, box.size.z / 2 };
				float near = 0f, far = maxDistance;
				for (int i = 0; i < 3 && near <= far; i++) {
					if (Math.Abs (ds[i]) < 1e-6f) {
						far = Math.Abs (os[i]) <= hs[i] ? far : -1f;
					} else {
						float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
						near = Math.Max (near, Math.Min (t1, t2));
						far = Math.Min (far, Math.Max (t1, t2));
					}
				}
				if (near <= far && near < hitInfo.distance) {
					hitInfo = new RaycastHit { collider = box, distance = near, point = origin + dir * near };
				}
			}
			return hitInfo.collider != null;
		}
	}
}
