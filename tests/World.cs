using System.IO;
using AlleTro;
using UnityEngine;
using Xunit;

// el estado del motor es estático: los tests no corren en paralelo
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// arranca el nivel del programa de ejemplo en un mundo limpio
public static class World
{
	public static CarController Play (RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
	{
		Application.persistentDataPath = Path.Combine (Path.GetTempPath (), "game-tests");
		Application.platform = platform;
		Bridge.TestReset ();
		Host.Reset ();
		Host.sceneBuilder = Level.Build;
		Level.Build ("Level");
		Host.Frame ();
		return Level.car;
	}
}
