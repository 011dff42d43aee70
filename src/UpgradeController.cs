using UnityEngine;

// clase que aplica al coche los upgrades comprados: cada grupo sube nivel x paso
public class UpgradeController : MonoBehaviour
{
	[Header ("Niveles de upgrade")]
	public int engineLevel;
	public int speedLevel;
	public int airLevel;
	public int suspensionLevel;
	public int fuelLevel;

	[Header ("Incremento por nivel")]
	public float engineStep;
	public float speedStep;
	public float airStep;
	public float suspensionStep;
	public float fuelStep;

	void Awake ()
	{
		SingletonManager.Instance.upgradeController = this;
	}

	// función que sube los valores del coche según los niveles
	public void ApplyUpgrade ()
	{
		CarController car = SingletonManager.Instance.carController;

		// upgrade del motor
		car.maxTorqueAccelerate += engineLevel * engineStep;
		car.maxTorqueDecelerate += engineLevel * engineStep;
		car.maxTorqueBreak += engineLevel * engineStep;
		// upgrade de velocidad/aceleración
		car.reacSpeedAccel += speedLevel * speedStep;
		car.reacSpeedBreak += speedLevel * speedStep;
		// upgrade de giro en el aire
		car.torqueOnAir += airLevel * airStep;
		// upgrade de suspensión
		car.suspension += suspensionLevel * suspensionStep;
		// upgrade del fuel
		car.maxFuel += fuelLevel * fuelStep;
	}
}
