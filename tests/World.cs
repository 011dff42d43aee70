/*
 * Sets up each test. Play resets the culture, the data path, the platform, Bridge and Host, then
 * builds the level and runs 0.1 s before returning the car. The helpers look objects up by name in
 * the scene to report active state, playing clips, particle emission and label text.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using AlleTro;
using UnityEngine;
using Xunit;

// el estado del motor es estático: los tests no corren en paralelo
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// arranca el nivel del programa de ejemplo en un mundo limpio
public static class World
{
	public static CarController Play (RuntimePlatform platform = RuntimePlatform.LinuxPlayer, Action<CarController> configure = null)
	{
		// The invariant culture keeps numbers in commands and labels, such as wait 0.1,
		// independent of the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Application.persistentDataPath = Path.Combine (Path.GetTempPath (), "game-tests");
		Directory.CreateDirectory (Application.persistentDataPath);
		Application.platform = platform;
		Bridge.TestReset ();
		Host.Reset ();
		Host.sceneBuilder = Level.Build;
		Level.Build ("Level");
		// configure runs before the first 0.1 s, so its changes are in place when the car starts.
		configure?.Invoke (Level.car);
		Do ("wait 0.1");
		return Level.car;
	}

	public static void Do (string command) { Program.Command (command); }

	public static SingletonManager Game { get { return SingletonManager.Instance; } }

	public static bool Active (string name) { return GameObject.Find (name) != null; }

	public static int Sounds (string clip) { return UnityEngine.Object.FindObjectsOfType<AudioSource> ().Count (s => s.clip.name == clip && s.isPlaying); }

	/// <summary>
	/// Emits throws if no object has that name, unlike Active, which returns false.
	/// </summary>
	public static bool Emits (string particles) { return GameObject.Find (particles).GetComponent<ParticleSystem> ().enableEmission; }

	public static string Label (string name) { return GameObject.Find (name).GetComponent<UILabel> ().text; }
}
