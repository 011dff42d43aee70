/*
 * Checks fuel: the burn while driving and while idle, the low fuel smoke threshold, refilling by
 * message, and losing the level when the tank is empty.
 */
using UnityEngine;
using Xunit;
using static World;

public class FuelTests
{
	[Fact]
	public void FuelBurnsFasterMovingThanIdle ()
	{
		CarController car = Play ();
		float start = car.CurrentFuel;
		Do ("gas 5.2");
		// 5.2 s of gas burns 10 units, while the same 5.2 s released burns only 2 to 3 more.
		Assert.Equal (start - 10, car.CurrentFuel);
		Do ("release 5.2");
		Assert.InRange (car.CurrentFuel, start - 13, start - 12);
	}

	[Fact]
	public void LowFuelSmokeStopsOnRefillAndShowsAgain ()
	{
		CarController car = Play ();
		// The smoke switches on between fuel 8 and 7, and each check needs a frame to run first.
		car.CurrentFuel = 8;
		Host.Frame ();
		Assert.False (Emits ("LowFuelSmoke"));
		car.CurrentFuel = 7;
		Host.Frame ();
		Assert.True (Emits ("LowFuelSmoke"));
		Do ("send Car RefillFuel");
		Assert.False (Emits ("LowFuelSmoke"));
		Assert.Equal (car.maxFuel, car.CurrentFuel);
		car.CurrentFuel = 7;
		Host.Frame ();
		Assert.True (Emits ("LowFuelSmoke"));
	}

	[Fact]
	public void OutOfFuelLosesTheLevelWithoutExplosion ()
	{
		CarController car = Play ();
		car.CurrentFuel = 0;
		Do ("wait 0.1");
		Assert.Equal (LevelController.LevelState.loseGame, Game.levelController.currentLevelState);
		Assert.Equal (CarController.CarState.broken, car.currentCarState);
		Assert.False (Emits ("Explosion"));
		// An empty tank breaks the car but keeps the pilot and the wheels attached, unlike a top
		// hit.
		Assert.True (Active ("Pilot"));
		Assert.Same (car.transform, car.FRWheel.transform.parent);
		Assert.True (Active ("ContinuePanel"));
	}
}
