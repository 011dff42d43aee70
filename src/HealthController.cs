using System;
using System.Collections;
using UnityEngine;


// clase que controla las lifePoints del coche
public class HealthController : MonoBehaviour
{
	
	// velocidades entre las que se escala el daño recibido y daño máximo
	public float minDamageSpeed;
	public float maxDamageSpeed = 50f;
	public int maxDamage = 10;
	
	private float maxLifePoints;
	public int initLifePoints;
	private float currentLifePoints;
	private bool maxLifeSetted;
	private bool dying;

	public Action onLoseByLife = delegate {};

	// Use this for initialization
	IEnumerator Start ()
	{
		SingletonManager.Instance.healthController = this;
		currentLifePoints = initLifePoints;

		// hasta que no ha seteado las lifes máximas por la get 
		// del levelController, no inicializa bien los puntos de vida
		while (!maxLifeSetted) {
			// Waits frame by frame until MaxLifePoints is assigned; if it never is, the extra life
			// is never added.
			yield return new WaitForSeconds(0);
		}
		// The maximum is the initial points plus the value assigned through MaxLifePoints; for
		// example 10 plus 5 gives 15 for both current and maximum.
		currentLifePoints += maxLifePoints;
		maxLifePoints = currentLifePoints;
	}

	// función que mata el coche
	public void Die ()
	{
		if(SingletonManager.Instance.levelController.currentLevelState == LevelController.LevelState.playing){
			// dying blocks a second death when more hits arrive.
			dying = true;
			onLoseByLife();
			SingletonManager.Instance.soundController.PlayExplodeCar();
			SingletonManager.Instance.levelController.SwitchState (LevelController.LevelState.loseGame);
		}
	}

	// función que recibe daño el coche en función del 
	// punto de impacto (tipo de collider)
	public void ReceiveDamage (CollisionDetection.ColliderType colliderType)
	{
		SingletonManager.Instance.soundController.PlayHitCar();
		if (colliderType == CollisionDetection.ColliderType.Top) {
			// A hit on the top collider is always fatal, whatever the speed.
			currentLifePoints = 0;
		}
		else {
			CarController car = SingletonManager.Instance.carController;
			
			Vector3 forward;
			// calculamos la direccion del cohador
			if(colliderType == CollisionDetection.ColliderType.Front){
				forward = car.transform.forward;
			}
			else{
				forward = -car.transform.forward;
			}
			
			// calculamos el daño en función de la velocidad del vehículo
			float damage = Mathf.Clamp01((Vector3.Dot(car.myRB.velocity, forward) - minDamageSpeed)/(maxDamageSpeed - minDamageSpeed));
			// actualizamos los life points actuales
			currentLifePoints -= Mathf.RoundToInt(damage*maxDamage);
			
			Debug.Log("Damage " + Mathf.RoundToInt(damage*maxDamage) + " (" + colliderType + ", " + Vector3.Dot(car.myRB.velocity, forward) + ")");
		}
		// comprobamos los puntos
		CheckLifePoints ();
	}

	// comprueba si ha muerto destruyendo el coche
	private void CheckLifePoints ()
	{
		if (currentLifePoints <= 0 && !dying) {
			currentLifePoints = 0;
			Die ();
		}
	}

	// función que devuelve los puntos de vida máximos
	// o actualiza los valor con el max del campeonato
	public float MaxLifePoints {
		get {
			return maxLifePoints;
		}
		set {
			maxLifeSetted = true;
			maxLifePoints = value;
		}
	}

	// función que devuelve los puntos de vida actuales
	public float CurrentLifePoints {
		get {
			// Clamped to 0 on read too, since ReceiveDamage can push the field below 0.
			if (currentLifePoints < 0) {
				currentLifePoints = 0;
			}

			return currentLifePoints;
		}
		set {
			currentLifePoints = value;
			if (currentLifePoints < 0) {
				currentLifePoints = 0;
			}
		}
	}

	
}
