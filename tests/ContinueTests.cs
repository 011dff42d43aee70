/*
 * Exercises what follows a fatal top hit, which opens the continue panel. Sending a button message
 * to the panel either restarts the car from the check point or ends the level on the score panel.
 * When no button is pressed, the countdown ending also ends the level. Off the device a continue
 * goes through at once, while on Android it only goes through after Bridge has offered the ad.
 */
using AlleTro;
using UnityEngine;
using Xunit;
using static World;

public class ContinueTests
{
	[Fact]
	public void ContinueOffTheDeviceRestartsFromTheCheckPointOnce ()
	{
		CarController first = Play ();
		// The first argument is what comes back below as the level coins after the continue, while
		// the score set here is zeroed.
		Game.checkPointController.UpdateCheckPoint (30, 100);
		Game.scoreController.score = 50;
		Do ("hit top");
		Assert.True (Active ("ContinuePanel"));
		Do ("send ContinuePanel ContinueLevelWithAD_Button");
		Do ("wait 0.1");
		// Continuing spawns a new car, so the car is read back from the game rather than reused.
		CarController car = Game.carController;
		Assert.NotSame (first, car);
		Assert.Equal (LevelController.LevelState.playing, Game.levelController.currentLevelState);
		Assert.Equal (30, Game.levelController.Coins);
		Assert.Equal (0, Game.scoreController.score);
		Assert.Same (car.transform, car.FLWheel.transform.parent);
		Assert.Equal (15, Game.healthController.CurrentLifePoints);
		Assert.Equal (car.maxFuel, car.CurrentFuel);
		Assert.Equal (1, Game.checkPointController.ContinuesDone);
		// sin más continuaciones el nivel termina con la puntuación
		Do ("hit top");
		Assert.False (Active ("ContinuePanel"));
		Assert.True (Active ("ScorePanel"));
	}

	[Fact]
	public void OnDeviceWithoutAdTheLevelEnds ()
	{
		Play (RuntimePlatform.Android);
		Do ("hit top");
		Do ("send ContinuePanel ContinueLevelWithAD_Button");
		Assert.True (Active ("ScorePanel"));
		Assert.False (Active ("ContinuePanel"));
		Assert.Equal (LevelController.LevelState.loseGame, Game.levelController.currentLevelState);
	}

	[Fact]
	public void OnDeviceAWatchedAdContinues ()
	{
		Play (RuntimePlatform.Android);
		Bridge.TestOfferAd ("check-point");
		Do ("hit top");
		Do ("send ContinuePanel ContinueLevelWithAD_Button");
		Do ("wait 0.1");
		Assert.True (Game.checkPointController.IsADSeen);
		Assert.Equal (LevelController.LevelState.playing, Game.levelController.currentLevelState);
		Assert.Equal (1, Game.checkPointController.ContinuesDone);
	}

	[Fact]
	public void SkipOrTheEndOfTheCountdownEndsTheLevel ()
	{
		Play ();
		Do ("hit top");
		// The countdown still shows 1 at 4.9 s, and the score panel appears only between 4.9 and
		// 5.1 s.
		Do ("wait 4.9");
		Assert.Equal ("1", Label ("CountDown"));
		Assert.False (Active ("ScorePanel"));
		Do ("wait 0.2");
		Assert.True (Active ("ScorePanel"));

		// Play resets the world, so the same test can start a second level to try the skip button.
		Play ();
		Do ("hit top");
		Do ("send ContinuePanel SkipContinueLevel_Button");
		Assert.True (Active ("ScorePanel"));
	}
}
