// El nivel construido en código, como lo guardaría la escena: managers, interfaz, coche 4x4 con
// ruedas, partículas, sonidos, triggers, piloto y ragdoll, carretera, enemigo, tiendas y menú.
using UnityEngine;

/// <summary>
/// Builds the whole playable scene in code. Static so that the helpers below and Program can reach
/// the car and enemy it leaves behind.
/// </summary>
public static class Level
{
	/// <summary>
	/// Set by BuildCar before Wheel and Trigger run, because both parent their objects under
	/// car.transform. Program's State also reads the four wheel colliders through it.
	/// </summary>
	public static CarController car;
	/// <summary>
	/// Program's "hit" command passes this collider as the argument of OnTriggerEnter to a car
	/// trigger.
	/// </summary>
	public static BoxCollider enemy;

	public static void Build (string scene)
	{
		// Each manager added here registers itself in SingletonManager from its own Awake, so the
		// managers are reachable from the rest of the game as soon as they exist.
		GameObject managers = new GameObject ("Managers");
		managers.AddComponent<AudioManager> ();
		managers.AddComponent<ScoreController> ();
		// When ApplyUpgrade runs, each group adds level times step. With engine 1×50 the
		// accelerate torque goes from 300 to 350, decelerate from 150 to 200 and brake from 500 to
		// 550, and fuel 1×10 raises maxFuel from 30 to 40.
		UpgradeController upgrades = managers.AddComponent<UpgradeController> ();
		upgrades.engineLevel = 1;
		upgrades.engineStep = 50;
		upgrades.fuelLevel = 1;
		upgrades.fuelStep = 10;
		// In its Start, LevelController creates the CheckPointController with numberOfContinues if
		// none exists yet, and sets the car's HealthController.MaxLifePoints to extraLifePoints.
		LevelController level = managers.AddComponent<LevelController> ();
		level.extraLifePoints = 5;
		level.numberOfContinues = 1;
		// The name must stay exactly "AppEventHandler": Bridge.Report finds the receiver of store
		// and ad messages by this name.
		new GameObject ("AppEventHandler").AddComponent<AppEventHandler> ();

		// interfaz del nivel
		GUIController gui = new GameObject ("GUI").AddComponent<GUIController> ();
		// The labels are created under their panels first and the panels are hidden afterwards.
		// GUIController turns them on again in StartContinueGameCountDown, ShowScore and
		// ShowPerfectLandingLabels.
		gui.continuePanel = Child ("ContinuePanel", gui.transform, Vector3.zero);
		gui.continuePanel.AddComponent<ContinueLevelController> ();
		gui.countDownLabel = Label ("CountDown", gui.continuePanel.transform, "");
		gui.scorePanel = Child ("ScorePanel", gui.transform, Vector3.zero);
		gui.scoreLabel = Label ("Score", gui.scorePanel.transform, "");
		gui.perfectLandingLabel = Label ("PerfectLanding", gui.transform, "PERFECT LANDING!").gameObject;
		gui.continuePanel.SetActive (false);
		gui.scorePanel.SetActive (false);
		gui.perfectLandingLabel.SetActive (false);

		// Must run before Road and BuildMenu, since Wheel and Trigger depend on the car field it
		// sets.
		BuildCar ();

		// carretera: dos tramos con su tipo y el enemigo delante
		Road ("Road", 0, RoadType.Type.normal);
		// Each road is a 60-wide box centred on its x, so the normal tract spans −30..30 and the
		// boost tract 30..90. The enemy at x=20 stands on the normal tract.
		Road ("BoostRoad", 60, RoadType.Type.boost);
		GameObject enemyObject = new GameObject ("Enemy") { tag = "Enemy" };
		enemyObject.transform.position = new Vector3 (20, 1, 0);
		enemy = enemyObject.AddComponent<BoxCollider> ();

		BuildMenu ();
	}

	static void BuildCar ()
	{
		GameObject carObject = new GameObject ("Car");
		carObject.transform.position = new Vector3 (0, 1, 0);
		// The 90° turn about Y points the car's local +Z along world +X, the axis the roads run
		// along.
		carObject.transform.rotation = Quaternion.Euler (0, 90, 0);
		car = carObject.AddComponent<CarController> ();
		car.vehicleTypeDrive = CarController.VehicleType.fourWheels;
		car.carWheelDrive = CarController.WheelDrive.total;
		car.speedType = CarController.SpeedType.KPH;
		car.maxSpeed = 120;
		car.maxTorqueAccelerate = 300;
		car.maxTorqueDecelerate = 150;
		car.maxTorqueBreak = 500;
		car.torqueOnAir = 2;
		car.suspension = 0.1f;
		car.maxFuel = 30;
		car.timeSubFuelIdle = 2;
		car.timeSubFuelMoving = 0.5f;
		car.thresholLowLevelFuel = 20;
		car.deadCenterOfMass = new Vector3 (0, -0.8f, 0);
		car.forwardCenterOfMass = new Vector3 (0, -0.3f, 0.3f);
		car.backCenterOfMass = new Vector3 (0, -0.3f, -0.3f);
		car.invertedCenterOfMass = new Vector3 (0, 0.3f, 0);
		car.centerOfMassDispSpeed = 1;
		car.divGravity = 10;
		Rigidbody body = car.GetComponent<Rigidbody> ();
		body.mass = 1000;
		// Frozen Z position and X/Y rotation leave the car moving in the XY plane and turning only
		// about Z, which is the axis Program's Jump rotates around.
		body.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		car.anim = carObject.AddComponent<AnimatorController> ().GetComponent<Animator> ();
		car.pilot = Child ("Pilot", car.transform, new Vector3 (0, 0.5f, 0));
		car.ragdoll = new GameObject ("Ragdoll");
		// The ragdoll is a separate root object, not a child of the car, with an 80 kg body.
		Child ("RagdollBody", car.ragdoll.transform, Vector3.zero).AddComponent<Rigidbody> ().mass = 80;

		HealthController health = car.GetComponent<HealthController> ();
		health.minDamageSpeed = 5;
		health.maxDamageSpeed = 30;
		health.maxDamage = 10;
		health.initLifePoints = 10;

		SoundController sound = car.GetComponent<SoundController> ();
		// The clip length decides how long AudioManager keeps a non-looping source alive before
		// destroying it, e.g. 2 s for the engine.
		sound.engineClip = Clip ("engine", 2);
		sound.nitroEffect = Clip ("nitro", 1);
		sound.nitroExplode = Clip ("nitro explode", 0.5f);
		sound.explodeClip = Clip ("explosion", 1.5f);
		sound.hitClip = Clip ("hit", 0.3f);
		sound.groundClip = Clip ("landing", 0.4f);
		sound.engineVolume = sound.explodeVolume = sound.hitVolume = sound.groundVolume = 1;
		sound.engineVolumeWhileFlying = 0.6f;
		sound.carSpeedForMaxVolume = 20;
		sound.idlePitch = 0.8f;
		sound.flyingPitch = 1.5f;
		sound.accPitch = 1.3f;
		sound.reverPitch = 1f;
		sound.brakePitch = 0.9f;
		sound.idlePitchSpeed = sound.flyingPitchSpeed = sound.accPitchSpeed = sound.brakingPitchSpeed = sound.reversePitchSpeed = 1;

		// Front wheels sit at local z +1.2, which is world +X after the car's turn. Program's
		// State lists their colliders in the order FR, FL, BR, BL.
		car.FRWheel = Wheel ("FR", new Vector3 (0.8f, -0.5f, 1.2f));
		car.FLWheel = Wheel ("FL", new Vector3 (-0.8f, -0.5f, 1.2f));
		car.BRWheel = Wheel ("BR", new Vector3 (0.8f, -0.5f, -1.2f));
		car.BLWheel = Wheel ("BL", new Vector3 (-0.8f, -0.5f, -1.2f));

		ParticleSystemController particles = Child ("Particles", car.transform, Vector3.zero).AddComponent<ParticleSystemController> ();
		particles.velMinParticle = 1;
		particles.wheelsParticles = new[] { Particles ("DustBack", particles.transform), Particles ("DustFront", particles.transform) };
		particles.nitroSparks = new[] { Particles ("NitroSparks", particles.transform, 0.5f) };
		particles.nitroSmoke = new[] { Particles ("NitroSmoke", particles.transform) };
		particles.explodeParticles = Particles ("Explosion", particles.transform);
		particles.accelerationParticles = Particles ("Acceleration", particles.transform);
		particles.onLowFuelParticles = Particles ("LowFuelSmoke", particles.transform);

		Trigger ("FrontTrigger", CollisionDetection.ColliderType.Front, new Vector3 (0, 0, 2));
		Trigger ("BackTrigger", CollisionDetection.ColliderType.Back, new Vector3 (0, 0, -2));
		Trigger ("TopTrigger", CollisionDetection.ColliderType.Top, new Vector3 (0, 1, 0));
	}

	/// <summary>
	/// Creates the physics collider and the wheel object as two siblings at the same spot, named
	/// e.g. "FRCollider" and "FRWheel".
	/// </summary>
	static WheelController Wheel (string name, Vector3 localPosition)
	{
		WheelCollider collider = Child (name + "Collider", car.transform, localPosition).AddComponent<WheelCollider> ();
		collider.radius = 0.4f;
		collider.suspensionDistance = 0.2f;
		GameObject wheelObject = Child (name + "Wheel", car.transform, localPosition);
		WheelController wheel = wheelObject.AddComponent<WheelController> ();
		wheel.wheelColl = collider;
		Rigidbody body = wheelObject.AddComponent<Rigidbody> ();
		body.isKinematic = true;
		body.useGravity = false;
		body.mass = 20;
		wheelObject.AddComponent<SphereCollider> ().enabled = false;
		return wheel;
	}

	static void Trigger (string name, CollisionDetection.ColliderType type, Vector3 localPosition)
	{
		// The name is "Front", "Back" or "Top" plus "Trigger"; Program's "hit" command rebuilds it
		// from the word typed and finds the object by that name.
		CollisionDetection trigger = Child (name, car.transform, localPosition).AddComponent<CollisionDetection> ();
		trigger.colliderType = type;
		trigger.timeBetweenHits = 2;
		// Named "Hit" plus the type, e.g. "HitFront". Emission is left on while the object starts
		// inactive, so showing the effect only needs the object to be activated.
		trigger.hitParticleSystem = Particles ("Hit" + type, trigger.transform, 0.5f);
		trigger.hitParticleSystem.enableEmission = true;
		trigger.hitParticleSystem.gameObject.SetActive (false);
	}

	static void Road (string name, float x, RoadType.Type type)
	{
		GameObject road = new GameObject (name);
		road.transform.position = new Vector3 (x, -0.5f, 0);
		road.AddComponent<BoxCollider> ().size = new Vector3 (60, 1, 6);
		RoadType roadType = road.AddComponent<RoadType> ();
		roadType.roadType = type;
		// The force is taken by the enum's index: normal→0, boost→4000, mud→−2000.
		roadType.forces = new float[] { 0, 4000, -2000 };
	}

	static void BuildMenu ()
	{
		MainMenu menu = new GameObject ("MainMenu").AddComponent<MainMenu> ();
		menu.coinsLabel = Label ("Coins", menu.transform, "");
		menu.unlockAllButton = Label ("UnlockAll", menu.transform, "UNLOCK ALL").gameObject.AddComponent<UIButton> ();

		CoinPurchasesManager coinShop = new GameObject ("CoinShop").AddComponent<CoinPurchasesManager> ();
		coinShop.coins = new[] { Item ("Stack", 0.99f, 100), Item ("Pile", 1.99f, 250), Item ("Vault", 4.99f, 1000) };
		coinShop.X2 = new ItemPurchase { price = 2.99f, numItems = 2 };
		coinShop.freeCoins = 50;
		coinShop.purchaseSound = Clip ("coins purchase", 1);
		coinShop.GUISceneController = menu.gameObject;

		UpgradeManager upgradeShop = new GameObject ("UpgradeShop").AddComponent<UpgradeManager> ();
		// The price text is fixed here and matches the 2.99 given to the X2 purchase.
		upgradeShop.x2_Price = Label ("X2Price", upgradeShop.transform, "2.99€");
		upgradeShop.x2_Button = upgradeShop.x2_Price.gameObject.AddComponent<UIButton> ();

		new GameObject ("CarShop").AddComponent<CarsPurchasesManager> ().purchaseSound = Clip ("car purchase", 1);

		// A null parent makes the label a root object.
		Label ("FadeButton", null, "TAP").gameObject.AddComponent<FadeButton> ();

		// decoraciones del menú: coche girando y moneda oscilando
		RandomRotation menuCar = new GameObject ("MenuCar").AddComponent<RandomRotation> ();
		menuCar.wheelSmokeLeft = Particles ("SmokeLeft", menuCar.transform);
		menuCar.wheelSmokeRight = Particles ("SmokeRight", menuCar.transform);
		// The menu wheels mirror the car's ±0.8 by ±1.2 layout at height 0, listed left before
		// right.
		menuCar.frontWheels = new[] { Child ("MenuWheelFL", menuCar.transform, new Vector3 (-0.8f, 0, 1.2f)).transform, Child ("MenuWheelFR", menuCar.transform, new Vector3 (0.8f, 0, 1.2f)).transform };
		menuCar.rearWheels = new[] { Child ("MenuWheelBL", menuCar.transform, new Vector3 (-0.8f, 0, -1.2f)).transform, Child ("MenuWheelBR", menuCar.transform, new Vector3 (0.8f, 0, -1.2f)).transform };
		GameObject coin = new GameObject ("MenuCoin");
		coin.AddComponent<OscillateInAxis> ();
		coin.AddComponent<OscillateInPosition> ();
	}

	static ItemPurchase Item (string name, float price, int numItems)
	{
		// Both labels are root objects named after the pack, e.g. "StackPrice" and "StackCoins".
		return new ItemPurchase { price = price, numItems = numItems, priceLabel = Label (name + "Price", null, ""), numItemsLabel = Label (name + "Coins", null, "") };
	}

	static GameObject Child (string name, Transform parent, Vector3 localPosition)
	{
		GameObject child = new GameObject (name);
		// Passing false keeps the local transform, so the localPosition set next is relative to
		// the parent. With a null parent it is the world position.
		child.transform.SetParent (parent, false);
		child.transform.localPosition = localPosition;
		return child;
	}

	static UILabel Label (string name, Transform parent, string text)
	{
		UILabel label = Child (name, parent, Vector3.zero).AddComponent<UILabel> ();
		label.text = text;
		return label;
	}

	/// <summary>
	/// Without a duration argument a system gets 1 second.
	/// </summary>
	static ParticleSystem Particles (string name, Transform parent, float duration = 1f)
	{
		ParticleSystem particles = Child (name, parent, Vector3.zero).AddComponent<ParticleSystem> ();
		particles.duration = duration;
		return particles;
	}

	static AudioClip Clip (string name, float seconds)
	{
		// Creates a silent mono clip at 44100 Hz whose sample count sets its length, e.g. 0.5 s →
		// 22050 samples and 2 s → 88200.
		return AudioClip.Create (name, (int)(seconds * 44100), 1, 44100, false);
	}
}
