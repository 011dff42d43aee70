/*
 * Drives the car with timed gas, reverse, brake and release commands. The tests then read the car
 * state and the motor and brake torque each wheel collider gets. Motor collects the four motor
 * torques in the order front right, front left, back right, back left, and the axle tests compare
 * against that order.
 */
using UnityEngine;
using Xunit;
using static World;

public class DriveTests
{
	static float[] Motor (CarController car)
	{
		return new[] { car.FRWheel.wheelColl.motorTorque, car.FLWheel.wheelColl.motorTorque, car.BRWheel.wheelColl.motorTorque, car.BLWheel.wheelColl.motorTorque };
	}

	[Fact]
	public void GasRampsTheTorqueOfTheFourWheelsOverReactionTime ()
	{
		CarController car = Play ();
		Do ("gas 2.5");
		Assert.Equal (CarController.CarState.accelerate, car.currentCarState);
		// After 2.5 s of gas each wheel sits just under half of the 350 maximum, and 3 s more
		// reach the full 350.
		Assert.All (Motor (car), t => Assert.InRange (t, 0.48f * 350, 0.5f * 350));
		Do ("gas 3");
		Assert.All (Motor (car), t => Assert.Equal (350, t));
		Do ("release 0.1");
		Assert.Equal (CarController.CarState.outOfControl, car.currentCarState);
		Assert.All (Motor (car), t => Assert.Equal (0, t));
	}

	[Fact]
	public void ReverseRampsNegativeTorqueAndBrakingHoldsTheWheels ()
	{
		CarController car = Play ();
		Do ("reverse 5.1");
		Assert.Equal (CarController.CarState.reverse, car.currentCarState);
		// After 5.1 s, reverse holds at -200, below the 350 that gas reaches.
		Assert.All (Motor (car), t => Assert.Equal (-200, t));
		Do ("brake 0.1");
		Assert.Equal (CarController.CarState.braking, car.currentCarState);
		// Braking puts 550 brake torque on the back left wheel and takes the motor torque off all
		// four.
		Assert.Equal (550, car.BLWheel.wheelColl.brakeTorque);
		Assert.All (Motor (car), t => Assert.Equal (0, t));
		// acelerar tras frenar suelta el freno
		Do ("gas 0.1");
		Assert.Equal (0, car.BLWheel.wheelColl.brakeTorque);
	}

	[Fact]
	public void InputAgainstTheRollingDirectionBrakesFirst ()
	{
		CarController car = Play ();
		Do ("gas 0.1");
		// Rolling backwards at -2 turns a gas request into braking, but at -0.4 the gas goes
		// through. Rolling forward at 2 turns reverse into braking in the same way.
		Do ("speed -2");
		car.SwitchCarState (CarController.CarState.accelerate);
		Assert.Equal (CarController.CarState.braking, car.currentCarState);
		Do ("speed -0.4");
		car.SwitchCarState (CarController.CarState.accelerate);
		Assert.Equal (CarController.CarState.accelerate, car.currentCarState);
		Do ("speed 2");
		car.SwitchCarState (CarController.CarState.reverse);
		Assert.Equal (CarController.CarState.braking, car.currentCarState);
	}

	[Fact]
	public void TwoWheelCarsAndDriveAxlesMoveOnlyTheirWheels ()
	{
		CarController car = Play (configure: c => c.vehicleTypeDrive = CarController.VehicleType.twoWheels);
		Do ("gas 6");
		// Two-wheel drive powers positions 0 and 2 of Motor, and back-axle drive powers positions
		// 2 and 3.
		Assert.Equal (new float[] { 350, 0, 350, 0 }, Motor (car));
		Assert.True (car.anim.GetBool ("Accelerate"));

		car = Play (configure: c => c.carWheelDrive = CarController.WheelDrive.back);
		Do ("gas 6");
		Assert.Equal (new float[] { 0, 0, 350, 350 }, Motor (car));
	}

	[Fact]
	public void InputInTheAirTurnsTheBody ()
	{
		CarController car = Play ();
		// Lifting the car 5 units and running 0.04 s leaves the wheels off the ground. In the air,
		// gas spins the body positively about z and reverse spins it negatively, with no wheel
		// torque.
		car.transform.position = new Vector3 (0, 5, 0);
		Host.Run (0.04f);
		Assert.Equal (CarController.WheelsPlace.flying, car.currentWheelsPlace);
		Do ("gas 0.1");
		Assert.True (car.myRB.angularVelocity.z > 0);
		Assert.All (Motor (car), t => Assert.Equal (0, t));
		Do ("reverse 0.2");
		Assert.True (car.myRB.angularVelocity.z < 0);
	}
}
