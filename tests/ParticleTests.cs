/*
 * Checks wheel dust. The emitter in use and the direction of DustBack follow the sign of the
 * speed, and a speed of 0.5 stops the dust and acceleration particles.
 */
using UnityEngine;
using Xunit;
using static World;

public class ParticleTests
{
	static Vector3 DustDirection ()
	{
		return GameObject.Find ("DustBack").transform.forward;
	}

	[Fact]
	public void WheelDustFacesAwayFromTheMovementAndStopsWhenStill ()
	{
		CarController car = Play ();
		Do ("speed 5");
		Assert.True (Emits ("DustBack") && Emits ("Acceleration"));
		Assert.Equal (-1, DustDirection ().x, 3);
		Do ("speed -5");
		Assert.True (Emits ("DustFront"));
		Assert.Equal (1, DustDirection ().x, 3);
		Do ("speed 0.5");
		Assert.False (Emits ("DustFront") || Emits ("Acceleration"));
	}
}
