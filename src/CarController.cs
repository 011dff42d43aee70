using System;
using UnityEngine;


// clase que controla el coche del usuario
[RequireComponent (typeof(Rigidbody))]
[RequireComponent (typeof(HealthController))]
[RequireComponent (typeof(SoundController))]
public class CarController : MonoBehaviour
{
	// variables que definen propiedades del coche
	public VehicleType vehicleTypeDrive;
	public WheelDrive carWheelDrive;
	public WheelsPlace currentWheelsPlace;
	public SpeedType speedType;
	public float maxSpeed;

	// upgrades del coche
	[Header ("Upgrade del motor")]
	public float maxTorqueAccelerate;
	public float maxTorqueDecelerate;
	public float maxTorqueBreak;
	[Header ("Upgrade de velocidad/aceleración")]
	public float reacTimeAccel = 5f;
	public float reacTimeBreak = 5f;
	public float reacSpeedAccel = 1f;
	public float reacSpeedBreak = 1f;
	[Header ("Upgrade de giro en el aire")]
	public float torqueOnAir;
	[Header ("Upgrade de suspensión")]
	public float suspension;
	public float maxAngularSpeed = 5f;
	[Header ("Upgrade del fuel")]
	public float maxFuel;
	private float currentFuel;
	// cada cuanto se le resta el combustible en modo ralenti
	public float timeSubFuelIdle;
	// cada cuanto se le resta el combustible en movimiento
	public float timeSubFuelMoving;
	private float lastTimeSubFuel;

	// controladores de las 4 ruedas
	[Header ("Controladores de las ruedas")]
	public WheelController BRWheel;
	public WheelController BLWheel;
	public WheelController FRWheel;
	public WheelController FLWheel;

	[HideInInspector]
	public Rigidbody myRB;

	// estado actual del coche
	public CarState currentCarState = CarState.idle;

	// variables auxiliares acelerar/frenar
	private float motor;
	private float startingTime;
	private bool accelerating;
	private bool reversing;

	// variables auxiliares nitro
	private bool hasNitro;
	private float nitroDuration;
	private float nitroXForce;
	
	// variables auxiliares cálculo de freestyle
	private float airTime;
	private float startAirTime;
	[Header ("Umbral para entrar en reserva de fuel")]
	[Range (10, 100)] public int thresholLowLevelFuel;
	[Space (10)]
	
	// control del desplazamiento del centro de masas del vehículo
	public Vector3 deadCenterOfMass;		// valor cuando el coche está destruido
	public Vector3 forwardCenterOfMass;		// COM cuando el coche va hacia delante
	public Vector3 backCenterOfMass;		// COM cuando el coche va hacia atrás
	public Vector3 invertedCenterOfMass;	// COM cuando el coche está volcado
	private Vector3 targetCenterOfMass;		// COM al que ir desplazando
	public float centerOfMassDispSpeed;		// velocidad de desplazamiento
	// cada cuanto calcula la gravedad (inverso)
	public float divGravity;
	private float gravity;
	
	// variables auxiliares cálculo de perfect landings
	private float totalRotation;
	private float deltaRotation;
	private Vector3 lastFwd;
	[Space]
	// cantidad de vueltas realizadas en el aire
	public int numOfBackFlips;
	
	private float airTimeForPerfectLanding;
	
	// tiempo mínimo en el aire para considerar el aterrizaje
	private float timeBeforeLanding = 1f;
	private float firstWheelLandingTime;
	// si aterriza con las ruedas casi a la vez, 
	// y tiene más de un cierto tiempo en el aire
	//		perfect landing
	public bool perfectLanding;

	public Animator anim;
	
	// ragdoll stuff
	public GameObject ragdoll;
	public GameObject pilot;
	public bool ragdollIsOn;
	public float ragdollMassLoss = 80f;

	// enum que determina los estados/acciones en los que se puede encontrar el coche
	public enum CarState
	{
		accelerate,
		reverse,
		braking,
		outOfControl,
		idle,
		broken
	}

	// unidades de velocidad
	public enum SpeedType
	{
		MPH,
		KPH
	}

	// tipos de vehículo
	public enum VehicleType
	{
		fourWheels,
		twoWheels
	}

	// eje de tracción
	public enum WheelDrive
	{
		back,
		front,
		total
	}

	// situación de las ruedas
	public enum WheelsPlace
	{
		flying,
		grounded,
		other
	}

	// evento llamado cuando comienza a controlar que aterriza
	public delegate void OnLanding();
	public event OnLanding onLanding;

	// evento llamado cuando se le acaba el fuel
	public event OnLanding onLoseByFuel;

	// callback que se invoca cuando se cumplen las condiciones 
	// para modificar el umbral de fuel
	public Action onLowFuel = delegate {};
	// evento que comunica que el fuel está en niveles altos 
	public Action onHighFuel = delegate {};


	void Awake() {
		SingletonManager.Instance.carController = this;
	}

	// Use this for initialization
	void Start ()
	{
		// obtenemos los componentes necesarios
		myRB = gameObject.GetComponent<Rigidbody> ();
		myRB.velocity = Vector3.zero;
		ResetCenterOfMass ();

		// maxAngularVelocity es la respectiva velocidad angular máxima del rigidbody
		myRB.maxAngularVelocity = maxAngularSpeed;
		SingletonManager.Instance.upgradeController.ApplyUpgrade();

		// inicializamos el fuel 
		currentFuel = maxFuel;

		// seteamos los valores de las ruedas
		SetUpWheels ();
	}
	
	void Update() {
		SubtractFuel();
	}

	// Update is called once per frame
	void FixedUpdate ()
	{
		// si el coche está en tierra
		if (currentWheelsPlace == WheelsPlace.grounded)
		{
			// inicializamos el valor del vector
			Vector3 temp =  gameObject.transform.rotation.eulerAngles;

			// si la rotación en el eje y respeta una cota, 
			// seteamos la rotación para que mire hacia el ejeX
			temp.y = temp.y > 180? 270 : 90;
			// Snaps the yaw to 90 or 270 degrees while all wheels touch ground, so the body keeps
			// facing along the X axis and cannot drift out of the 2D plane; in the air the yaw is
			// left free.
			gameObject.transform.rotation = Quaternion.Euler(temp);
		}
		CapSpeed ();
		SetUpWheelsPlace ();
		CheckNitro ();
		ApplyExtraGravity ();
		ApplyRoadForce ();
		
		DisplaceCenterOfMass ();
	}

	private void CapSpeed ()
	{
		// calculamos la magnutud del vector velocidad
		float velocity = myRB.velocity.magnitude;

		// si el tipo de velocidad es la mph
		switch (speedType) {
		case SpeedType.MPH:
			// Converts metres per second to miles per hour; for example 20 m/s becomes about 44.7
			// mph, which is compared against maxSpeed in the same unit.
			velocity *= 2.2369363f;
			
			// si la velocidad es mayor que la máxima 
			if (velocity > maxSpeed) {
				// recalcular la velocidad actual a partir de la máxima
				myRB.velocity = maxSpeed / 2.2369363f * myRB.velocity.normalized;
			}
			break;
		// si el tipo de velocidad es la kph
		case SpeedType.KPH:
			// Converts metres per second to km/h; for example 20 m/s becomes 72 km/h.
			velocity *= 3.6f;
			
			// si la velocidad es mayor que la máxima 
			if (velocity > maxSpeed) {
				// recalcular la velocidad actual a partir de la máxima
				myRB.velocity = maxSpeed / 3.6f * myRB.velocity.normalized;
			}
			break;
		}
	}

	// función que controla el estado del coche
	public void SwitchCarState (CarState newState)
	{
		// comprobamos si el coche está destruido
		if (currentCarState == CarState.broken) {
			// si lo está no permitimos realizar estados
			return;
		}

		// comprobamos en que estado se encuentra
		switch (newState) {
		// aceleramos
		case CarState.accelerate:
			// Drive torque is applied only when at least one wheel touches the ground; while
			// flying the same input spins the body instead.
			if (currentWheelsPlace != WheelsPlace.flying) {

				// sólo salimos de la situación si la velocidad no es relativamente mayor que 0
				// para aceleramos también con valores de velocidad (-0.5, 0)
				if (myRB.velocity.x >= -0.5) {
					Accelerate ();
				} else {
					// Moving backwards faster than 0.5 m/s turns forward input into braking first,
					// so the car never gets forward torque while rolling back.
					SwitchCarState (CarState.braking);
				}
			} else {
				// aplicamos una fuerza al air time
				myRB.AddTorque (new Vector3 (0, 0, torqueOnAir), ForceMode.Acceleration); 
			}
			break;
		// frenamos
		case CarState.braking:
			Braking ();

			break;
		// reversa
		case CarState.reverse:
			if (currentWheelsPlace != WheelsPlace.flying) {

				// sólo salimos de la situación si la velocidad no es relativamente mayor que 0
				// para aceleramos también con valores de velocidad (0,0.5)
				if (myRB.velocity.x <= 0.5) {
					Reverse ();
				} else {
					SwitchCarState (CarState.braking);
				}
			} else {
				// aplicamos una fuerza al air time
				myRB.AddTorque (new Vector3 (0, 0, -torqueOnAir), ForceMode.Acceleration);
			}
			break;
		// el coche no está controlado por el usuario; modo ralenti
		case CarState.outOfControl:
			if (HasAnimation ()) {
				anim.SetBool ("Accelerate", false);
			}
			currentCarState = CarState.outOfControl;
			break;
		// coche parado
		case CarState.idle:
			Braking ();
			break;
		// coche destruido
		case CarState.broken:
			currentCarState = CarState.broken;

			// Explosion and ragdoll only play when fuel remains, so running out of fuel leaves the
			// car broken without them.
			if (currentFuel > 0)
			{
				Explode ();
			
				if (!ragdollIsOn){
					// ragdollIsOn guards against a second ragdoll and a second mass loss if broken
					// is requested again.
					ActiveRagdoll ();
				}
			}
			break;
		}
	}

	// función que acelera el coche
	public void Accelerate ()
	{
		// si el tipo de vehículo es 4x4
		switch (vehicleTypeDrive) {
		case VehicleType.fourWheels:
			// si el estado anterior del coche era el frenado
			if (currentCarState == CarState.braking) {
				// anulamos el par de frenado de las cuatro ruedas
				BRWheel.Braking (true);
				BLWheel.Braking (true);
				FLWheel.Braking (true);
				FRWheel.Braking (true);
			}

			// cambiamos el estado del coche
			currentCarState = CarState.accelerate;

			// comprobamos si antes estábamos acelerando o reverseando
			if (!accelerating) {
				// seteamos el tiempo inicial y booleanos
				startingTime = Time.time;
				motor = 0;
				accelerating = true;
				reversing = false;
			}

			// si el motor no ha llegado al par máximo
			if (motor < 1f) {
				// motor ramps from 0 to 1 over reacTimeAccel / reacSpeedAccel seconds; with the
				// defaults 5 and 1 it reaches full torque after 5 s, and 2.5 s in gives 0.5.
				float temp = (Time.time - startingTime) * reacSpeedAccel;
				float result = temp / reacTimeAccel;
                // interpolamos linealmente entre 0 y 1
				motor = Mathf.Lerp (0, 1, result);
			}

			// actualizamos el par de aceleración de cada una de las ruedas
			BRWheel.Accelerate (motor);
			BLWheel.Accelerate (motor);
			FRWheel.Accelerate (motor);
			FLWheel.Accelerate (motor);
			break;
		// el tipo de vehículo es 2WD
		case VehicleType.twoWheels:
			// si el estado anterior del coche era el frenado
			if (currentCarState == CarState.braking) {
				// anulamos el par aplicado en las ruedas que nos interesa
				BRWheel.Braking (true);
				FRWheel.Braking (true);
			}

			// cambiamos el estado del coche
			currentCarState = CarState.accelerate;
			
			// The animator is updated only for two-wheel vehicles here; the four-wheel branch
			// leaves the Accelerate flag as it was.
			if (HasAnimation()){
				anim.SetBool("Accelerate", true);
			}

			// comprobamos si al principio acelerábamos o reverseábamos
			if (!accelerating) {
				// seteamos tiempo de aceleración inicial y booleanos
				startingTime = Time.time;
				motor = 0;
				accelerating = true;
				reversing = false;
			}

			// si el motor no ha llegado al par máximo
			if (motor < 1f) {
				float temp = (Time.time - startingTime) * reacSpeedAccel;
				float result = temp / reacTimeAccel;
                // interpolamos linealmente entre 0 y 1
				motor = Mathf.Lerp (0, 1, result);
			}
			// actualizamos el par de aceleración de las ruedas que conforman el tipo de vehículo
			BRWheel.Accelerate (motor);
			FRWheel.Accelerate (motor);
			break;
		}
	}

	// función que frena el coche
	public void Braking ()
	{
		if (HasAnimation()){
				anim.SetBool("Accelerate", false);
			}
		// si el tipo de vehiculo es de 4x4
		switch (vehicleTypeDrive) {
		case VehicleType.fourWheels:
			// si el estado del coche era diferente al parado
			if (currentCarState != CarState.idle) {
				// cambiamos el valor del estado del vehículo
				currentCarState = CarState.braking;
			}

			// actualizamos el boolean de frenando de las ruedas
			BRWheel.Braking (false);
			BLWheel.Braking (false);
			FLWheel.Braking (false);
			FRWheel.Braking (false);
			break;
		// si el tipo de vehículo es de 2WD
		case VehicleType.twoWheels:
			// si el estado del coche era diferente al parado
			if (currentCarState != CarState.idle) {
				// cambiamos el estado del vehículo
				currentCarState = CarState.braking;
			}
			
			// actualizamos el boolean de frenando de las ruedas
			BRWheel.Braking (false);
			FRWheel.Braking (false);
			break;
		}
	}

	// función que hace reversa en el coche
	public void Reverse ()
	{
		
		if (HasAnimation()){
				anim.SetBool("Accelerate", false);
			}
		// si el tipo de vehículoes es 4x4
		switch (vehicleTypeDrive) {
		case VehicleType.fourWheels:
			// miramos el  estado anterior del coche
			if (currentCarState == CarState.braking) {
				// si está frenado ponemos en false el par de frenado de las ruedas
				BRWheel.Braking (true);
				BLWheel.Braking (true);
				FLWheel.Braking (true);
				FRWheel.Braking (true);
			}

			// cambiamos el estado del coche a reversa
			currentCarState = CarState.reverse;

			// comprobamos si antes estábamos acelerando (van en contra del sentido)
			if (!reversing) {
				// seteamos los valores de tiempo inicial
				startingTime = Time.time;
				motor = 0;
				accelerating = false;
				reversing = true;
			}

			// si el motor no ha llegado a su par máximo
			if (motor < 1f) {
				// The reverse ramp uses the brake reaction fields; with defaults 5 and 1 it
				// reaches full torque after 5 s.
				float temp = (Time.time - startingTime) * reacSpeedBreak;
				float result = temp / reacTimeBreak;
				// interpolamos linealmente entre 0 y 1
				motor = Mathf.Lerp (0, 1, result);
			}
			
			// motor pasa a ser negativo para hacer la reversa
			motor *= -1;

			// actualizamos el par de aceleración de cada una de las ruedas
			BRWheel.Reverse (motor);
			BLWheel.Reverse (motor);
			FRWheel.Reverse (motor);
			FLWheel.Reverse (motor);
			break;
		// si las ruedas son 2WD
		case VehicleType.twoWheels:
			// miramos el  estado anterior del coche
			if (currentCarState == CarState.braking) {
				// si está frenado ponemos en false el par de frenado de las ruedas
				BRWheel.Braking (true);
				FRWheel.Braking (true);
			}

			// cambiamos el estado del coche a reversa
			currentCarState = CarState.reverse;

			// comprobamos si antes estábamos acelerando (van en contra del sentido)
			if (!reversing) {
				// seteamos los valores de tiempo inicial
				startingTime = Time.time;
				motor = 0;
				accelerating = false;
				reversing = true;
			}

			// si el motor no ha llegado a su par máximo
			if (motor < 1f) {
				float temp = (Time.time - startingTime) * reacSpeedBreak;
				float result = temp / reacTimeBreak;
				// interpolamos linealmente entre 0 y 1
				motor = Mathf.Lerp (0, 1, result);
			}
			
			// motor pasa a ser negativo para hacer la reversa
			motor *= -1;
			
			// actualizamos el par para las ruedas en función del tipo del vehículo
			BRWheel.Reverse (motor);
			FRWheel.Reverse (motor);
			break;
		}
	}

	// función que para el movimiento de las ruedas del coche
	public void StopingMovement ()
	{
		// en función del tipo de vehículo
		switch (vehicleTypeDrive) {
		// si el coche es 4x4 muevo el par de aceleración a 0 de todas las ruedas
		case VehicleType.fourWheels:
			BRWheel.StopingMovement ();
			BLWheel.StopingMovement ();
			FRWheel.StopingMovement ();
			FLWheel.StopingMovement ();

			// cambiamos el estado a fuera de control y seteamos booleans
			SwitchCarState (CarState.outOfControl);
			accelerating = false;
			reversing = false;
			break;
		// si el coche es 2WD paro la velocidad de las ruedas del tipo motriz del coche
		case VehicleType.twoWheels:
			BRWheel.StopingMovement ();
			FRWheel.StopingMovement ();

			// cambiamos el estado a fuera de control y setamos booleans
			SwitchCarState (CarState.outOfControl);
			accelerating = false;
			reversing = false;
			break;
		}
	}

	// función que controla si las ruedas están en el aire o en tierra
	private void SetUpWheelsPlace ()
	{
		// The previous placement is kept so that take-off and landing transitions can be detected
		// below.
		WheelsPlace previousWheelsPlace = currentWheelsPlace;
		// comprobamos el tipo de vehículo
		switch (vehicleTypeDrive) {
		// tipo de vehículo 4x4
		case VehicleType.fourWheels:
			// si ninguna rueda está en el suelo
			if (!BRWheel.IsGrounded && !BLWheel.IsGrounded && !FLWheel.IsGrounded && !FRWheel.IsGrounded) {
				// está en el aire
				currentWheelsPlace = WheelsPlace.flying;
			}
			// si todas las ruedas están en el suelo
			else if (BRWheel.IsGrounded && BLWheel.IsGrounded && FLWheel.IsGrounded && FRWheel.IsGrounded) {
				// está en el suelo
				currentWheelsPlace = WheelsPlace.grounded;
			} 
			// si están unas arriba y otras no
			else {
				// está en un estado intermedio
				currentWheelsPlace = WheelsPlace.other;
			}
			break;
		// tipo de vehículo 2WD
		case VehicleType.twoWheels:
			// si ninguna rueda está en el suelo
			if (!BRWheel.IsGrounded && !FRWheel.IsGrounded) {
				// está en el aire
				currentWheelsPlace = WheelsPlace.flying;
			} 
			// si todas las ruedas están en el suelo
			else if (BRWheel.IsGrounded && FRWheel.IsGrounded) {
				// está en el suelo
				currentWheelsPlace = WheelsPlace.grounded;
			} 
			// si están unas arriba y otras no
			else {
				// está en un estado intermedio
				currentWheelsPlace = WheelsPlace.other;
			}
			break;
		}
		// si el coche está en el aire
		if (currentWheelsPlace == WheelsPlace.flying) {
			// si no estaba en el aire en el update anterior
			if (previousWheelsPlace != WheelsPlace.flying) {
				// guardamos el tiempo en el que el coche ha comenzado a volar
				startAirTime = Time.timeSinceLevelLoad;
				// guardamos el front del vector del objeto
				lastFwd = transform.forward;
			} else {
				if (HasAnimation()){
					anim.SetBool("Jump", true);
				}
				// actualizamos el tiempo que lleva en el aire
				airTimeForPerfectLanding = airTime = Time.timeSinceLevelLoad - startAirTime;
				// calculamos la rotación en el aire
				calculateRotationOnAir ();
			}
		} 
		// si el coche está en el suelo
		else if (currentWheelsPlace == WheelsPlace.grounded) {
			perfectLanding = false;
			if (HasAnimation()){
				anim.SetBool("Jump", false);
			}
			// si estaba en el aire en el update anterior el tiempo suficiente
			if (previousWheelsPlace == WheelsPlace.flying && airTime > timeBeforeLanding) {
				checkIfBackFlip ();
				firstWheelLandingTime = Time.timeSinceLevelLoad;
				// llamamos al callback 
				onLanding ();
			}
			// si las ruedas han tocado el suelo casi a la vez tras un salto largo
			if (airTimeForPerfectLanding > timeBeforeLanding && Time.timeSinceLevelLoad - firstWheelLandingTime < 0.025f) {
				perfectLanding = true;
				if (numOfBackFlips != 0) {
					// The label is delayed longer when flips were counted.
					Invoke ("showLabels", 2f);
				} else {
					Invoke ("showLabels", 1f);
				}
			}
			// setamos a 0 el tiempo de aire y la rotación
			airTime = 0;
			// airTimeForPerfectLanding is cleared only on full ground contact, so a landing
			// through the partial state can still qualify on the frame all wheels touch.
			airTimeForPerfectLanding = 0;
			totalRotation = 0;
		// si está en un estado intermedio
		} else  {
			// si estaba en el aire en el update anterior el tiempo suficiente
			if (previousWheelsPlace == WheelsPlace.flying && airTime > timeBeforeLanding) {
				checkIfBackFlip ();
				perfectLanding = false;
				
				// Starts the 0.025 s window checked when all wheels finally touch.
				firstWheelLandingTime = Time.timeSinceLevelLoad;
				// llamamos al callback 
				onLanding ();
			}
			// setamos a 0 el tiempo de aire y la rotación
			airTime = 0;
			totalRotation = 0;
		}
	}

	// función que setea las ruedas
	private void SetUpWheels ()
	{
		// en función del tipo de vehículo
		switch (vehicleTypeDrive) {
			// si el coche es 4x4
		case VehicleType.fourWheels:
			// llamo a la función que setea las ruedas pasandoles los valores de referencia
			FRWheel.SetUpWheel (maxTorqueAccelerate, maxTorqueDecelerate, maxTorqueBreak, suspension);
			FLWheel.SetUpWheel (maxTorqueAccelerate, maxTorqueDecelerate, maxTorqueBreak, suspension);
			BRWheel.SetUpWheel (maxTorqueAccelerate, maxTorqueDecelerate, maxTorqueBreak, suspension);
			BLWheel.SetUpWheel (maxTorqueAccelerate, maxTorqueDecelerate, maxTorqueBreak, suspension);
			// compruebo el eje de tracción del coche
			switch (carWheelDrive) {
				// si el eje es el total, seteo todas las ruedas para mover el coche
			case WheelDrive.total:
				FRWheel.IsWheelWorking = true;
				FLWheel.IsWheelWorking = true;
				BRWheel.IsWheelWorking = true;
				BLWheel.IsWheelWorking = true;
				break;
				// si el eje es el frontal, sólo seteo las ruedas delanteras
			case WheelDrive.front:
				FRWheel.IsWheelWorking = true;
				FLWheel.IsWheelWorking = true;
				BRWheel.IsWheelWorking = false;
				BLWheel.IsWheelWorking = false;
				break;
				// si el eje es el trasero, sólo seteo las ruedas traseras
			case WheelDrive.back:
				FRWheel.IsWheelWorking = false;
				FLWheel.IsWheelWorking = false;
				BRWheel.IsWheelWorking = true;
				BLWheel.IsWheelWorking = true;
				break;
			default:
				break;
			}
			break;
			// si el coche es 2WD
		case VehicleType.twoWheels:
			// llamo a la función que setea las ruedas le paso los valores
			FRWheel.SetUpWheel (maxTorqueAccelerate, maxTorqueDecelerate, maxTorqueBreak, suspension);
			BRWheel.SetUpWheel (maxTorqueAccelerate, maxTorqueDecelerate, maxTorqueBreak, suspension);
			// compruebo el eje de tracción del coche
			switch (carWheelDrive) {
				// si el eje es el total, sets todas las ruedas para mover el coche
			case WheelDrive.total:
				FRWheel.IsWheelWorking = true;
				BRWheel.IsWheelWorking = true;
				break;
				// si el eje es el frontal, sólo seteo las ruedas delanteras
			case WheelDrive.front:
				FRWheel.IsWheelWorking = true;
				BRWheel.IsWheelWorking = false;
				break;
				// si el eje es el trasero, sólo seteo las ruedas traseras
			case WheelDrive.back:
				FRWheel.IsWheelWorking = false;
				BRWheel.IsWheelWorking = true;
				break;
			default:
				break;
			}
			break;
		}
	}

	// función que resta el fuel al motor
	private void SubtractFuel ()
	{
		// si el nivel se está jugando
		if(SingletonManager.Instance.levelController.currentLevelState == LevelController.LevelState.playing){
		
			// si todavía hay combustible
			if (currentFuel > 0) {
				
				// si el fuel es menor a un umbral, avisamos de que queda poco fuel
				if (currentFuel < maxFuel *thresholLowLevelFuel /100) {
					// Raised every frame while below the threshold, so listeners must handle
					// repeated calls.
					onLowFuel();
				}
				
				// si está en modo ralentí
				if (currentCarState == CarState.outOfControl) {
					// si ha pasado el tiempo necesario, restamos combustible
					if (Time.time > lastTimeSubFuel + timeSubFuelIdle) {
						// One unit is removed per interval, so fuel falls in whole steps no matter
						// the frame rate.
						currentFuel--;
						lastTimeSubFuel = Time.time;
					}
				} else {
					// si ha pasado el tiempo necesario, restamos combustible
					if (Time.time > lastTimeSubFuel + timeSubFuelMoving) {
						currentFuel--;
						lastTimeSubFuel = Time.time;
					}
				}
			} else  {
				// Raised every frame while the level is playing and fuel is 0 or less, without a
				// null check.
				onLoseByFuel ();
			}
		}
	}

	// función que rellena el fuel del motor
	public void RefillFuel ()
	{
		currentFuel = maxFuel;
		// avisamos de que el fuel vuelve a estar alto
		onHighFuel ();
	}

	// función que aplica nitro al coche
	public void ApplyNitro (float _nitroDuration, float _nitroXForce, bool playParticles = true)
	{
		// seteamos los valores para el nitro
		nitroDuration = _nitroDuration + Time.time;
		nitroXForce = _nitroXForce;
		// activamos el booleano del nitro
		hasNitro = true;
		
		if (playParticles){
			SingletonManager.Instance.particleSystemController.EnableNitro (_nitroDuration);
			SingletonManager.Instance.soundController.PlayNitroSound (_nitroDuration);
		}
	}

	// función que aplica nitro al coche
	public void ApplyNitro (float _nitroXForce, bool playParticles = true)
	{
		// seteamos los valores para el nitro
		nitroDuration = Time.time + 0.1f;
		nitroXForce = _nitroXForce;
		// activamos el booleano del nitro
		hasNitro = true;
		
		if (playParticles){
			SingletonManager.Instance.particleSystemController.EnableNitro ();
			SingletonManager.Instance.soundController.PlayNitroSound (0);
		}
	}

	// función que comprueba la fuerza gravitatoria
	private void ApplyExtraGravity ()
	{
		// asignamos el valor de la gravedad y aplicamos la fuerza al rb del coche
		gravity = Mathf.Abs (myRB.velocity.x / divGravity);
		myRB.AddForce (-Vector3.up * gravity, ForceMode.Acceleration);
	}

	// función que controla si el nitro está activo
	private void CheckNitro ()
	{
		// si se ha activado el boolean de nitro previamente
		if (hasNitro) {
			// si todavía se quiere aplicar un aumento de velocidad
			if (Time.time < nitroDuration) {
				// aplicamos una fuerza al coche
				myRB.AddForce (transform.forward * nitroXForce, ForceMode.Impulse);
			} else  {
				// si no, desactivamos el efecto del nitro
				hasNitro = false;
			}
		}
	}

	// función que comprueba la carretera y realiza las fuerzas oportunas según ésta
	public void ApplyRoadForce ()
	{
		switch (vehicleTypeDrive) {
		case VehicleType.fourWheels:
			// A push is added only when all four wheels are on ground of the same road type; the
			// forces array is indexed by that type.
			if (BRWheel.currentGround != null && BLWheel.currentGround != null && FLWheel.currentGround != null && FRWheel.currentGround != null && BRWheel.currentGround.roadType == BLWheel.currentGround.roadType && FLWheel.currentGround.roadType == FRWheel.currentGround.roadType && FLWheel.currentGround.roadType == BRWheel.currentGround.roadType)
			{
				// aplicamos la fuerza que viene asociada a la carretera por la que circulan las ruedas motrices
				myRB.AddForce(transform.forward * BRWheel.currentGround.forces[(int)BRWheel.currentGround.roadType] * Time.deltaTime, ForceMode.Impulse);
			}
		break;
		case VehicleType.twoWheels:
			// si las dos ruedas conductoras están en la misma carretera y esta carretera tiene tipo
			if (BRWheel.currentGround != null && FRWheel.currentGround != null && BRWheel.currentGround.roadType == FRWheel.currentGround.roadType) {
				// aplicamos la fuerza que viene asociada a la carretera por la que circulan las ruedas motrices
				myRB.AddForce (transform.forward * BRWheel.currentGround.forces[(int)BRWheel.currentGround.roadType] * Time.deltaTime, ForceMode.Impulse);
			}
		break;
		}
	}

	// función que se llama cuando el coche es destruido
	public void Explode ()
	{
		// reproducimos las partículas y perdemos las físcas del coche
		SingletonManager.Instance.particleSystemController.Explode ();
		// Releasing all constraints lets the wreck tumble out of the play plane.
		myRB.constraints = RigidbodyConstraints.None;

		// rompemos las ruedas
		FRWheel.Break ();
		BRWheel.Break ();

		// Left wheels exist only on four-wheel vehicles.
		if (vehicleTypeDrive == VehicleType.fourWheels) {
			FLWheel.Break ();
			BLWheel.Break ();
		}
	}
	
	// función que resetea el centro de masas del coche
	public void ResetCenterOfMass ()
	{
		// Starts halfway between the back and forward centres, the same point DisplaceCenterOfMass
		// aims for when the car is level.
		myRB.centerOfMass = Vector3.Lerp(backCenterOfMass, forwardCenterOfMass, 0.5f);
	}

	// función que calcula la rotación en el plano XY en el aire
	private void calculateRotationOnAir ()
	{
		// seteamos los valores de las variables
		Vector3 fwd = transform.forward;
		// Per-frame deltas are summed, because one angle between start and end cannot tell full
		// turns apart.
		deltaRotation = signedXYAngle (lastFwd, fwd);
		lastFwd = fwd;
		totalRotation += deltaRotation;
	}

	// función que calcula el ángulo entre dos vectores
	private float signedXYAngle (Vector3 a, Vector3 b)
	{
		// The Z part of a×b is sin of the signed angle for unit vectors; Mathf.Rad2Deg converts
		// radians to degrees. The result stays within ±90°, so large per-frame turns are clipped.
		return (Mathf.Asin (a.x * b.y - b.x * a.y) * Mathf.Rad2Deg);
	}
	
	// función que comprueba si el coche ha girado 
	private void checkIfBackFlip ()
	{
		// seteamos los valores
		float angle = signedXYAngle (Vector3.right, transform.forward);
		// Subtracts the summed air rotation from the current heading; beyond ±270° counts as a
		// full flip. For example -700 is below -630 and counts 2 flips.
		float turnedAngle = angle - totalRotation;
		
		// si el coche ha girado más de 270 grados en un sentido
		if (turnedAngle > 270f) {

			// le seteamos al coche que ha realizado un giro
			numOfBackFlips = -1;
		// si el coche ha girado más de 270 grados en el otro sentido
		} else if (turnedAngle < -270f) {
			// si el coche ha dado más de una vuelta y media
			if(turnedAngle<-630){
				numOfBackFlips = 2;
			}
			
			// si no, ha dado una vuelta
			else{
				numOfBackFlips = 1;
			}
		} 
		
		// si no ha realizado giros
		else{
			// le seteamos al coche que ha realizado cero giros
			numOfBackFlips = 0;
		}
	}
	
	// función que llama a los textos de perfect landing
	private void showLabels ()
	{
		SingletonManager.Instance.guiController.ShowPerfectLandingLabels ();
	}

	// función que devuelve el fuel actual
	public float CurrentFuel {
		get {
			return currentFuel;
		}
		set {
			currentFuel = value;
		}
	}

	// función que devuelve si el nitro está activo
	public bool HasNitro {
		get {
			return hasNitro;
		}
	}

	// función que devuelve el tiempo en el aire
	public float AirTime {
		get {
			return airTime;
		}
	}

	// función que devuelve las vueltas realizadas en el aire
	public int backflips {
		get {
			return numOfBackFlips;
		}
	}

	// función que comprueba si el coche tiene un animator inicializado
	private bool HasAnimation ()
	{
		// The animator must be assigned and initialized before any parameter is set.
		return (anim != null && anim.isInitialized);
	}

	// función donde el coche explota y activa el ragdoll
	public void ActiveRagdoll() {
		if(ragdoll)
		{
			// instanciamos el ragdoll
			GameObject spawnedRagdoll = Instantiate(ragdoll, transform.position, transform.rotation);
			// aplicamos una fuerza al ragdoll
			spawnedRagdoll.GetComponentInChildren<Rigidbody>().AddForce(new Vector3(10000, 10000, -20000));
			
			// desactivamos el piloto
			pilot.SetActive(false);
			// Detached so the ragdoll does not follow the wreck.
			spawnedRagdoll.transform.SetParent(null);
			// cambiamos los booleanos y le restamos masa al coche
			ragdollIsOn = true;
			// Removes the pilot's mass from the car; repeated calls would keep lowering it, which
			// ragdollIsOn prevents.
			myRB.mass -= ragdollMassLoss;
		}
	}
	
	
	// calculamos el desplazamiento del centro de masas en función de la inclinación del coche
	public void DisplaceCenterOfMass(){

		// si el coche está roto
		if (currentCarState == CarState.broken) {
			// centro de masas a un valor al que no vuelque
			myRB.centerOfMass = deadCenterOfMass;
		} else {

			// obtenemos el valor del up del coche
			Vector3 carUp = transform.up;
			// si el vector de up mira hacia arriba
			if (carUp.y > 0) {
				// relacionamos el eje X e Y para hacer la inclinación del centro de masas
				targetCenterOfMass = Vector3.Lerp(forwardCenterOfMass, backCenterOfMass, (carUp.x * .5f + .5f));
			} else {
				// si no lo refijamos al centro de masas del coche daba la vuelta
				targetCenterOfMass = invertedCenterOfMass;
			}

			// obtenemos el centro de masas actual
			Vector3 currentCenterOfMass = myRB.centerOfMass;

			// restamos al objetivo dónde estamos
			// y el resultado lo limitamos a un máximo para nos lo comernos de golpe
			currentCenterOfMass += Vector3.ClampMagnitude(targetCenterOfMass - currentCenterOfMass, centerOfMassDispSpeed * Time.deltaTime);
			// seteamos el nuevo valor al rigidbody
			myRB.centerOfMass = currentCenterOfMass;
		}


	}
}
