using UnityEngine;

// clase que guarda la puntuación del nivel
public class ScoreController : MonoBehaviour
{
	public int score;

	void Awake ()
	{
		SingletonManager.Instance.scoreController = this;
	}

	public void Reset ()
	{
		score = 0;
	}
}
