using UnityEngine;

// clase que reproduce cada sonido en su propio objeto "Audio: " + nombre del clip
public class AudioManager : MonoBehaviour
{
	void Awake ()
	{
		SingletonManager.Instance.audioManager = this;
	}

	// el sonido sigue al transform que se le pasa
	public AudioSource Play (AudioClip clip, Transform parent, float volume, bool loop)
	{
		AudioSource source = Play (clip, parent.position, volume, loop);
		source.transform.SetParent (parent);
		return source;
	}

	public AudioSource Play (AudioClip clip, Vector3 position, bool loop)
	{
		return Play (clip, position, 1f, loop);
	}

	public AudioSource Play (AudioClip clip, Vector3 position, float volume, bool loop)
	{
		GameObject audioObject = new GameObject ("Audio: " + clip.name);
		audioObject.transform.position = position;
		AudioSource source = audioObject.AddComponent<AudioSource> ();
		source.clip = clip;
		source.volume = volume;
		source.loop = loop;
		source.Play ();
		// si no se repite, se elimina al acabar el clip
		if (!loop) {
			Destroy (audioObject, clip.length);
		}
		return source;
	}
}
