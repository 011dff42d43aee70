using System.Collections;
using UnityEngine;

// clase que controlaa que partículas se reproducen en el motor
public class ParticleSystemController : MonoBehaviour
{
	// particulas de las ruedas
	public ParticleSystem[] wheelsParticles;
	// velocida mínima que activa las particulas
	public float velMinParticle;

	// particulas del nitro
	public ParticleSystem[] nitroSparks;
	public ParticleSystem[] nitroSmoke;

	// particulas de la explosión
	public ParticleSystem explodeParticles;
	// particulas de aceleración
	public ParticleSystem accelerationParticles;
	// particulas de poco fuel (ambar)
	public ParticleSystem onLowFuelParticles;

	private CarController car;

	// Use this for initialization
	void Start ()
	{
		SingletonManager.Instance.particleSystemController = this;

		// obtenemos el coche
		car = GetComponentInParent<CarController> ();
		// Subscribes once; ToggleLowFuel removes itself, so the repeated low-fuel calls switch the
		// effect only once.
		car.onLowFuel += ToggleLowFuel;
		SingletonManager.Instance.levelController.onLoseGame += DisableSmoke;
	}

	// Update is called once per frame
	void Update ()
	{
		// si el coche se mueve hacia delante y está en el suelo
		if (car.myRB.velocity.x > velMinParticle && car.currentWheelsPlace == CarController.WheelsPlace.grounded) {
			
			// Acceleration particles are suppressed while low-fuel or nitro smoke is showing; the
			// first nitro smoke system stands for the whole set.
			if(!onLowFuelParticles.enableEmission && !nitroSmoke[0].enableEmission){
				// enable the particle
				accelerationParticles.XPlay();
			}
			
			//seteamos el look rotation de las particulas y las reproducimos
			ActivateWheelsParticlesFacingTo (-transform.forward);
		}
		// si el coche se mueve hacia detrás y está en el suelo 
		else if (car.myRB.velocity.x < -velMinParticle && car.currentWheelsPlace == CarController.WheelsPlace.grounded) {
			//seteamos el look rotation de las particulas y las reproducimos
			ActivateWheelsParticlesFacingTo (transform.forward);
		} else {
			accelerationParticles.XStop();
			// paramos las particulas
			for (int i = 0; i < wheelsParticles.Length; i++) {
				wheelsParticles [i].XStop();
			}
		}
	}

	// función para reproducir las partículas de ruedas
	void ActivateWheelsParticlesFacingTo (Vector3 particlesDirection)
	{
		for (int i = 0; i < wheelsParticles.Length; i++) {
			// seteamos la rotación de las partículas para que se vean bien y las reproducimos
			wheelsParticles [i].transform.rotation = Quaternion.LookRotation (particlesDirection);
			wheelsParticles [i].XPlay();
		}
	}

	// función que reproduce las partículas del nitro
	public void EnableNitro (float duration = 0)
	{
		// paramos las partículas de aceleración
		accelerationParticles.XStop();
	
		// A timed nitro restarts the effects, so a new boost resets them rather than being
		// ignored, and the earlier boost's pending stops are cancelled.
		if(duration > 0){
			CancelInvoke();
			DisableNitroSparks();
			DisableNitroSmoke();
		}
	
		// A boost without a duration does nothing if smoke is already emitting, so repeated short
		// boosts do not restart the particles each frame.
		if (!nitroSmoke[0].enableEmission) {
		
			// reproducimos las particulas del nitro
			for (int i = 0; i < nitroSparks.Length; i++) {
				nitroSparks [i].gameObject.SetActive (true);
				nitroSparks [i].XPlay ();
			}
			
			for (int i = 0; i < nitroSmoke.Length; i++) {
				nitroSmoke[i].XPlay();
			}

			// invocamos a la función que desactiva las partículas del nitro con un tiempo de la duración de la partícula
			Invoke ("DisableNitroSparks", nitroSparks [0].duration);
			
			if(duration > 0){
				// Smoke stops only for timed boosts; smoke from short boosts keeps going until
				// DisableNitroSmoke is called elsewhere.
				Invoke ("DisableNitroSmoke", duration);
			}
		}
	}

	// función que desactiva las partículas del nitro
	private void DisableNitroSparks ()
	{
		// paramos el las partículas
		for (int i = 0; i < nitroSparks.Length; i++) {
			nitroSparks [i].XStop ();
			nitroSparks [i].gameObject.SetActive (false);
		}
	}
	
	public void DisableNitroSmoke(){
			for (int i = 0; i < nitroSmoke.Length; i++) {
				nitroSmoke[i].XStop();
			}
	}

	// función que reproduce la explosión al morir el coche
	public void Explode ()
	{
		// reproducimos el sistema de particulas
		explodeParticles.XPlay ();
	}

	public void PlayHitParticleSystem(ParticleSystem ps){
		ps.gameObject.SetActive(true);
		// The hit effect is shown by activating its object and hidden after one particle duration.
		StartCoroutine( StopParticleSystem(ps));
	}

	private IEnumerator StopParticleSystem(ParticleSystem ps){
		yield return new WaitForSeconds(ps.duration);
		ps.gameObject.SetActive(false);
	}
	
	// función que se le llama cuando está en estado de fuel bajo
	public void ToggleLowFuel (){
		// Swaps from the low-fuel listener to the high-fuel one so the smoke switches on once and
		// can be switched off later.
		car.onLowFuel -= ToggleLowFuel;
		car.onHighFuel += DisableSmoke;
		accelerationParticles.XStop();
		onLowFuelParticles.XPlay();
	}
	
	// función que desactiva el humo de poco fuel
	public void DisableSmoke (){
		// Swaps back to the low-fuel listener, so the smoke shows again the next time fuel runs low;
		// removing it first keeps a single copy when this also runs on losing the game.
		car.onHighFuel -= DisableSmoke;
		car.onLowFuel -= ToggleLowFuel;
		car.onLowFuel += ToggleLowFuel;
		accelerationParticles.XStop();
		onLowFuelParticles.XStop();
	}
}
