/*
 * Checks menu behaviours. A fade button loses alpha with each press pair, and a coin swings on a
 * sine in height and yaw. A spinning car shows smoke and turns its rear wheel only while it
 * rotates, and Idle sets the vehicle animator's state.
 */
using System;
using UnityEngine;
using Xunit;
using static World;

public class MenuTests
{
	[Fact]
	public void FadeButtonFadesAfterFiveSecondsAndThenHides ()
	{
		Play ();
		GameObject button = GameObject.Find ("FadeButton");
		Do ("send FadeButton OnPress true");
		Do ("send FadeButton OnPress false");
		Do ("wait 0.5");
		Assert.Equal (1, button.GetComponent<UILabel> ().color.a, 3);
		Do ("wait 5");
		Do ("send FadeButton OnPress true");
		Do ("send FadeButton OnPress false");
		Do ("wait 0.5");
		// la pulsación baja el alfa que muestra la siguiente
		Assert.Equal (0.92f, button.GetComponent<UILabel> ().color.a, 3);
		// Two messages were already sent, so presses starts at 2 and alternates. Each even count
		// sends a press down.
		int presses = 2;
		while (button.activeSelf) {
			button.SendMessage ("OnPress", presses++ % 2 == 0);
		}
		// 13 pulsaciones llevan alfa a 0 y la siguiente lo oculta
		Assert.Equal (14, presses);
	}

	[Fact]
	public void MenuCoinOscillatesInYawAndHeight ()
	{
		Play ();
		Transform coin = GameObject.Find ("MenuCoin").transform;
		Do ("wait 1");
		// la moneda arrancó en t = 0
		float elapsed = Time.time;
		// Time.time serves as the phase, giving an amplitude of 5 in height and 45 degrees in yaw.
		Assert.Equal (5 * MathF.Sin (elapsed), coin.position.y, 2);
		Assert.Equal (45 * MathF.Sin (elapsed), coin.rotation.eulerAngles.y, 1);
	}

	[Fact]
	public void MenuCarSpinsWithSmokeOnlyWhileRotating ()
	{
		Play ();
		Transform car = GameObject.Find ("MenuCar").transform;
		Transform rear = GameObject.Find ("MenuWheelBL").transform;
		bool spun = false, stood = false;
		// The loop runs up to 1200 frames and stops once both a turning frame and a still frame
		// were seen. Each frame compares yaw, smoke and rear wheel rotation from before and after
		// it.
		for (int i = 0; i < 1200 && !(spun && stood); i++) {
			float yaw = car.rotation.eulerAngles.y;
			Quaternion wheel = rear.localRotation;
			bool smoke = Emits ("SmokeLeft");
			Host.Frame ();
			bool rotating = Math.Abs (car.rotation.eulerAngles.y - yaw) > 0.01f;
			Assert.Equal (rotating, smoke);
			Assert.Equal (rotating, !wheel.Equals (rear.localRotation));
			spun |= rotating;
			stood |= !rotating;
		}
		Assert.True (spun && stood);
	}

	[Fact]
	public void IdlePutsTheVehicleAnimatorInItsIdleState ()
	{
		CarController car = Play ();
		car.GetComponent<AnimatorController> ().Idle ();
		Assert.True (car.anim.GetCurrentAnimatorStateInfo (0).IsName ("Idle"));
	}
}
