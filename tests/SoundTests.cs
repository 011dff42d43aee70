/*
 * Checks the engine audio source, found by its clip name. Its pitch follows gas or brake, and its
 * volume follows the speed and whether the car is grounded. It stops on pause and after a loss.
 * Engine gives null when no source holds that clip.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static World;

public class SoundTests
{
	static AudioSource Engine ()
	{
		return Object.FindObjectsOfType<AudioSource> ().FirstOrDefault (s => s.clip.name == "engine");
	}

	[Fact]
	public void EnginePitchFollowsTheStateAndVolumeTheSpeed ()
	{
		CarController car = Play ();
		Do ("speed 10");
		Do ("gas 3");
		Assert.Equal (1.3f, Engine ().pitch, 1);
		Assert.Equal (0.5f, Engine ().volume, 2);
		Do ("brake 3");
		Assert.Equal (0.9f, Engine ().pitch, 1);
		car.transform.position = new Vector3 (0, 5, 0);
		Do ("wait 0.1");
		// In the air the volume drops to 0.6 of the value on the ground.
		Assert.Equal (0.6f * 0.5f, Engine ().volume, 1);
	}

	[Fact]
	public void PauseStopsTheEngineAndResumeRestartsIt ()
	{
		Play ();
		Do ("send GUI Pause_Button");
		Do ("wait 0.5");
		Assert.False (Engine ().isPlaying);
		Do ("send GUI Resume_Button");
		Assert.True (Engine ().isPlaying);
	}

	[Fact]
	public void EngineStaysSilentAfterTheLoss ()
	{
		Play ();
		Do ("hit top");
		Do ("speed 20");
		Do ("send GUI Resume_Button");
		Do ("wait 1");
		Assert.Null (Engine ());
	}
}
