using UnityEngine;

public class CollisionDetection : MonoBehaviour
{
	// tipo del collider
	public enum ColliderType {Front, Back, Top};
	public ColliderType colliderType;

	public ParticleSystem hitParticleSystem;
	[Range (0, 10)]
	public float timeBetweenHits;
	private float timeWhenHit;
	private bool canReceiveDamage = true;

	void Update(){
		// Time since level load is used, so the cooldown restarts when a level loads.
		if(!canReceiveDamage && Time.timeSinceLevelLoad > timeWhenHit + timeBetweenHits){
			canReceiveDamage = true;
		}
	}

	void OnTriggerEnter (Collider other)
	{
		// si el objeto que choca es un enemigo
		if (other.tag == "Enemy" && canReceiveDamage) {
			
			// damos un par de segundos antes de poder recibir más daño
			timeWhenHit = Time.timeSinceLevelLoad;
			canReceiveDamage = false;
						
			// llamamos a la función en HealthController
			SingletonManager.Instance.healthController.ReceiveDamage (colliderType);
			SingletonManager.Instance.particleSystemController.PlayHitParticleSystem(hitParticleSystem);
		}
	}
}
