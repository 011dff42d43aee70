/*
 * Checks jump landings through scripted commands. Play builds the level and returns the car, and
 * Do drives the jumps and waits. The assertions read the wheel state, the playing sounds, the
 * active label objects and the flip counter.
 */
using Xunit;
using static World;

public class AirTests
{
	[Fact]
	public void LongJumpLandsWithSoundAndPerfectLandingLabel ()
	{
		CarController car = Play ();
		Do ("jump 1.5 360");
		Do ("wait 0.1");
		Assert.Equal (CarController.WheelsPlace.grounded, car.currentWheelsPlace);
		Assert.Equal (1, Sounds ("landing"));
		Assert.False (Active ("PerfectLanding"));
		// con vueltas el texto sale a los 2 s
		Do ("wait 2");
		Assert.True (Active ("PerfectLanding"));
	}

	/// <summary>
	/// Each case pairs the rotation given to the jump with the flip count expected: 30 degrees
	/// counts as none, and -360 counts as -1.
	/// </summary>
	[Theory]
	[InlineData (360, 1)]
	[InlineData (720, 2)]
	[InlineData (-360, -1)]
	[InlineData (30, 0)]
	public void FlipsAreCountedFromTheRotationInTheAir (float degrees, int flips)
	{
		CarController car = Play ();
		Do ("jump 1.5 " + degrees);
		Do ("wait 0.1");
		Assert.Equal (flips, car.backflips);
	}

	[Fact]
	public void ShortJumpIsNoLanding ()
	{
		CarController car = Play ();
		Do ("jump 0.8 0");
		Do ("wait 1.5");
		Assert.Equal (0, Sounds ("landing"));
		Assert.False (Active ("PerfectLanding"));
	}
}
