/*
 * Checks nitro. ApplyNitro's first argument sets how long it lasts, and while it runs the sparks,
 * smoke and nitro sounds are active. The velocity it leaves behind is read once it ends.
 */
using UnityEngine;
using Xunit;
using static World;

public class NitroTests
{
	[Fact]
	public void TimedNitroPushesWithEffectsUntilItEnds ()
	{
		CarController car = Play ();
		car.ApplyNitro (1, 30);
		Host.Frame ();
		Assert.True (car.HasNitro);
		Assert.True (Emits ("NitroSparks") && Emits ("NitroSmoke"));
		Assert.Equal (1, Sounds ("nitro"));
		Assert.Equal (1, Sounds ("nitro explode"));
		Host.Run (1.1f);
		Assert.False (car.HasNitro);
		Assert.False (Emits ("NitroSmoke"));
		Assert.Equal (0, Sounds ("nitro"));
		Assert.Equal (1.5f, car.myRB.velocity.x, 1);
	}

	[Fact]
	public void ShortNitroLastsATenthOfASecond ()
	{
		CarController car = Play ();
		// Sent with only the 30, the nitro is already over within 0.2 s.
		Do ("send Car ApplyNitro 30");
		Host.Run (0.2f);
		Assert.False (car.HasNitro);
		Assert.Equal (0.12f, car.myRB.velocity.x, 2);
	}
}
