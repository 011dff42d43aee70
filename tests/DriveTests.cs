using UnityEngine;
using Xunit;

public class DriveTests
{
	[Fact]
	public void GasRampsTheTorqueOfTheFourWheels ()
	{
		CarController car = World.Play ();
		Host.Run (0.5f);
		for (int i = 0; i < 125; i++) {
			car.SwitchCarState (CarController.CarState.accelerate);
			Host.Frame ();
		}
		Assert.Equal (CarController.CarState.accelerate, car.currentCarState);
		Assert.InRange (car.FLWheel.wheelColl.motorTorque, 340 * 0.48f, 350 * 0.52f);
	}
}
