// El programa de arranque: hace la parte del motor. Construye el nivel, corre los frames y lee del
// teclado una orden por línea; tras cada una escribe el estado del coche, del nivel y de la interfaz.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	static float lift;
	static float turnPerFrame;

	public static void Main ()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Application.platform = RuntimePlatform.Android;
		Host.Reset ();
		Host.sceneBuilder = Level.Build;
		Level.Build ("Level");
		// el coche se asienta en la carretera
		Hold (0.1f, null);
		Console.WriteLine (State ());
		string line;
		while ((line = Console.ReadLine ()) != null) {
			if (line.Trim ().Length == 0 || line.Trim ().StartsWith ("#")) {
				continue;
			}
			try {
				Command (line);
			} catch (Exception e) {
				Console.WriteLine ("! " + e.Message);
			}
			Console.WriteLine ("> " + line.Trim () + "\n" + State ());
		}
	}

	static float Number (string[] words, int index) { return float.Parse (words[index], CultureInfo.InvariantCulture); }

	// una orden del jugador, como las que lee Main
	public static void Command (string line)
	{
		string[] words = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		CarController car = SingletonManager.Instance.carController;
		switch (words[0]) {
		case "gas":
			Hold (Number (words, 1), () => car.SwitchCarState (CarController.CarState.accelerate));
			break;
		case "brake":
			Hold (Number (words, 1), () => car.SwitchCarState (CarController.CarState.braking));
			break;
		case "reverse":
			Hold (Number (words, 1), () => car.SwitchCarState (CarController.CarState.reverse));
			break;
		case "release":
			car.StopingMovement ();
			Hold (Number (words, 1), null);
			break;
		case "wait":
			Hold (Number (words, 1), null);
			break;
		case "speed":
			car.myRB.velocity = new Vector3 (Number (words, 1), 0, 0);
			Step ();
			break;
		case "jump":
			Jump (car, Number (words, 1), Number (words, 2));
			break;
		case "hit":
			GameObject.Find (char.ToUpper (words[1][0]) + words[1].Substring (1) + "Trigger").SendMessage ("OnTriggerEnter", Level.enemy);
			Step ();
			break;
		case "nitro":
			car.ApplyNitro (Number (words, 1), Number (words, 2));
			Step ();
			break;
		case "send":
			GameObject target = GameObject.Find (words[1]);
			if (target == null) {
				throw new ArgumentException ("no active object " + words[1]);
			}
			target.SendMessage (words[2], words.Length > 3 ? string.Join (" ", words.Skip (3)) : null);
			Step ();
			break;
		default:
			throw new ArgumentException ("unknown command " + words[0]);
		}
	}

	// mantiene una orden del jugador cada frame durante unos segundos
	static void Hold (float seconds, Action input)
	{
		for (int i = (int)Math.Round (seconds / Time.fixedDeltaTime); i > 0; i--) {
			input?.Invoke ();
			Step ();
		}
	}

	// el coche se levanta de la carretera, gira en el aire y se vuelve a posar
	static void Jump (CarController car, float seconds, float degrees)
	{
		float ground = car.transform.position.y;
		lift = 2f;
		turnPerFrame = degrees * Time.fixedDeltaTime / seconds;
		Hold (seconds, null);
		lift = turnPerFrame = 0f;
		Vector3 position = car.transform.position;
		car.transform.position = new Vector3 (position.x, ground, position.z);
		// las ruedas tocan la carretera en el frame siguiente
		Hold (0.04f, null);
	}

	// un frame del motor: el salto coloca el coche y la carretera lo sostiene
	static void Step ()
	{
		CarController car = SingletonManager.Instance.carController;
		if (lift > 0f) {
			Vector3 position = car.transform.position;
			car.transform.position = new Vector3 (position.x, Math.Max (position.y, lift + 1f), position.z);
			car.transform.rotation = Quaternion.Euler (0, 0, turnPerFrame) * car.transform.rotation;
		}
		Host.Frame ();
		car = SingletonManager.Instance.carController;
		if (car.currentWheelsPlace != CarController.WheelsPlace.flying && car.myRB.velocity.y < 0) {
			car.myRB.velocity = new Vector3 (car.myRB.velocity.x, 0, car.myRB.velocity.z);
		}
	}

	static string State ()
	{
		SingletonManager game = SingletonManager.Instance;
		CarController car = game.carController;
		WheelCollider[] wheels = { car.FRWheel.wheelColl, car.FLWheel.wheelColl, car.BRWheel.wheelColl, car.BLWheel.wheelColl };
		return string.Format ("t={0:F2} car={1} wheels={2} motor={3} brake={4} speed={5:F1} fuel={6} life={7} level={8} coins={9} flips={10}\n  sounds: {11}\n  particles: {12}\n  labels: {13}",
			Time.time, car.currentCarState, car.currentWheelsPlace,
			string.Join ("/", wheels.Select (w => w.motorTorque.ToString ("F0"))), string.Join ("/", wheels.Select (w => w.brakeTorque.ToString ("F0"))),
			car.myRB.velocity.magnitude, car.CurrentFuel, game.healthController ? game.healthController.CurrentLifePoints : 0,
			game.levelController.currentLevelState, game.CoinsEarned, car.backflips,
			string.Join (", ", UnityEngine.Object.FindObjectsOfType<AudioSource> ().Where (s => s.isPlaying).Select (s => string.Format ("{0} (vol {1:F2}, pitch {2:F2})", s.clip.name, s.volume, s.pitch))),
			string.Join (", ", UnityEngine.Object.FindObjectsOfType<ParticleSystem> ().Where (p => p.enableEmission).Select (p => p.name)),
			string.Join (", ", UnityEngine.Object.FindObjectsOfType<UILabel> ().Select (l => l.name + "=" + l.text + (l.color.a < 1f ? string.Format (" (alpha {0:F2})", l.color.a) : ""))));
	}
}
