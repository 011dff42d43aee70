/*
 * Checks collision damage. Do sets the speed and hits one side of the car. The test then reads the
 * health component, the car state, the rigidbody, the loose wheels, the sounds and the effect
 * objects.
 */
using UnityEngine;
using Xunit;
using static World;

public class DamageTests
{
	[Fact]
	public void HitsDamageBySpeedAlongTheHitSideWithCooldown ()
	{
		CarController car = Play ();
		HealthController health = car.GetComponent<HealthController> ();
		// 10 iniciales más la vida extra del nivel
		Assert.Equal (15, health.CurrentLifePoints);
		Do ("speed 25");
		// At speed 25, a back hit costs nothing while a front hit costs 8 points, taking 15 to 7.
		// A second front hit inside the cooldown is ignored.
		Do ("hit back");
		Assert.Equal (15, health.CurrentLifePoints);
		Do ("hit front");
		Assert.Equal (7, health.CurrentLifePoints);
		Assert.Equal (2, Sounds ("hit"));
		Assert.True (Active ("HitFront"));
		Do ("hit front");
		Assert.Equal (7, health.CurrentLifePoints);
		Do ("wait 2.1");
		Assert.False (Active ("HitFront"));
		// After the cooldown, speed 10 costs only 2 points, taking 7 to 5, so the damage follows
		// the speed.
		Do ("speed 10");
		Do ("hit front");
		Assert.Equal (5, health.CurrentLifePoints);
	}

	[Fact]
	public void TopHitKillsOnceWithExplosionRagdollAndLooseWheels ()
	{
		CarController car = Play ();
		Do ("speed 10");
		Do ("hit top");
		Assert.Equal (0, car.GetComponent<HealthController> ().CurrentLifePoints);
		Assert.Equal (LevelController.LevelState.loseGame, Game.levelController.currentLevelState);
		Assert.Equal (CarController.CarState.broken, car.currentCarState);
		Assert.True (Emits ("Explosion"));
		Assert.True (Active ("Ragdoll(Clone)"));
		Assert.False (Active ("Pilot"));
		Assert.Equal (920, car.myRB.mass);
		Assert.Null (car.BLWheel.transform.parent);
		Assert.False (car.BLWheel.wheelColl.enabled);
		// la rueda suelta sale con la velocidad del coche
		Assert.Equal (10, car.BLWheel.GetComponent<Rigidbody> ().velocity.x, 0);
		Assert.Equal (1, Sounds ("explosion"));
		// Dying and breaking a second time must not replay the explosion or raise the mass again.
		car.GetComponent<HealthController> ().Die ();
		car.SwitchCarState (CarController.CarState.broken);
		Assert.Equal (1, Sounds ("explosion"));
		Assert.Equal (920, car.myRB.mass);
		// roto ya no acepta órdenes
		Do ("gas 0.1");
		Assert.Equal (CarController.CarState.broken, car.currentCarState);
	}
}
