// Stand-in for the Unity engine's effect components: ParticleSystem (emission on/off, duration),
// Animator (bool parameters and the state it was put in), AudioClip and AudioSource (what would
// sound, with volume and pitch; there is no sound device).
using System.Collections.Generic;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool enableEmission;
		public float duration = 1f;
	}

	public struct AnimatorStateInfo
	{
		internal string state;

		public bool IsName (string name) { return state == name; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		string state = "Entry";

		public bool isInitialized { get { return enabled && gameObject.activeInHierarchy; } }

		public void SetBool (string name, bool value) { bools[name] = value; }

		public bool GetBool (string name)
		{
			bool value;
			return bools.TryGetValue (name, out value) && value;
		}

		public void Play (string stateName) { state = stateName; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) { return new AnimatorStateInfo { state = state }; }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;

		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; }
		public void Pause () { isPlaying = false; }
	}
}
