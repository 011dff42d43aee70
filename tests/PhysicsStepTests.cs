/*
 * Checks per-step physics on the car: the speed cap in the chosen unit, yaw snapping while
 * grounded, extra downward pull, the road push by wheel type, and the centre of mass shift. Each
 * test sets position, rotation or velocity directly, then runs single frames or short spans
 * through Host.
 */
using UnityEngine;
using Xunit;
using static World;

public class PhysicsStepTests
{
	[Fact]
	public void SpeedIsCappedInKphAndMph ()
	{
		CarController car = Play ();
		Do ("speed 50");
		// The cap is 120 in both units. In KPH that is 120/3.6 m/s, and in MPH it is 120 divided
		// by the mph factor 2.2369363.
		Assert.Equal (120 / 3.6f, car.myRB.velocity.magnitude, 2);
		car.speedType = CarController.SpeedType.MPH;
		Do ("speed 60");
		Assert.Equal (120 / 2.2369363f, car.myRB.velocity.magnitude, 2);
	}

	[Fact]
	public void YawSnapsToTheRoadOnlyWhileGrounded ()
	{
		CarController car = Play ();
		car.transform.rotation = Quaternion.Euler (0, 80, 0);
		Host.Frame ();
		// On the ground a yaw of 80 snaps to 90 and 250 snaps to 270, while in the air 80 is kept.
		Assert.Equal (90, car.transform.rotation.eulerAngles.y, 1);
		car.transform.rotation = Quaternion.Euler (0, 250, 0);
		Host.Frame ();
		Assert.Equal (270, car.transform.rotation.eulerAngles.y, 1);
		car.transform.position = new Vector3 (0, 5, 0);
		Host.Run (0.1f);
		car.transform.rotation = Quaternion.Euler (0, 80, 0);
		Host.Frame ();
		Assert.Equal (80, car.transform.rotation.eulerAngles.y, 1);
	}

	[Fact]
	public void ExtraGravityGrowsWithSpeed ()
	{
		CarController car = Play ();
		car.myRB.velocity = new Vector3 (20, 0, 0);
		Host.Frame ();
		// At 20 along x, one frame adds -20/divGravity times fixedDeltaTime to the vertical
		// velocity.
		Assert.Equal (-20 / car.divGravity * Time.fixedDeltaTime, car.myRB.velocity.y, 4);
	}

	[Fact]
	public void RoadPushesOnlyWhenTheWheelsShareItsType ()
	{
		CarController car = Play ();
		// ruedas delanteras en el tramo boost y traseras en el normal
		car.transform.position = new Vector3 (30, 1, 0);
		Host.Run (0.1f);
		car.myRB.velocity = Vector3.zero;
		Host.Frame ();
		Assert.Equal (0, car.myRB.velocity.x, 4);
		car.transform.position = new Vector3 (60, 1, 0);
		Host.Run (0.1f);
		car.myRB.velocity = Vector3.zero;
		Host.Frame ();
		// With the wheels split over two road types there is no push. With both axles on the boost
		// type, one frame adds a 4000 force over mass times fixedDeltaTime.
		Assert.Equal (4000 * Time.fixedDeltaTime / car.myRB.mass, car.myRB.velocity.x, 4);
	}

	[Fact]
	public void CentreOfMassMovesStepByStepAndDropsWhenBroken ()
	{
		CarController car = Play ();
		Vector3 start = car.myRB.centerOfMass;
		car.transform.position = new Vector3 (0, 5, 0);
		car.transform.rotation = Quaternion.Euler (0, 0, 180) * car.transform.rotation;
		Host.Frame ();
		// Upside down in the air, the centre of mass moves only one step of centerOfMassDispSpeed
		// per frame. Once broken, it jumps straight to deadCenterOfMass.
		Assert.Equal (start.y + car.centerOfMassDispSpeed * Time.fixedDeltaTime, car.myRB.centerOfMass.y, 4);
		car.SwitchCarState (CarController.CarState.broken);
		Host.Frame ();
		Assert.Equal (car.deadCenterOfMass.y, car.myRB.centerOfMass.y, 4);
	}
}
