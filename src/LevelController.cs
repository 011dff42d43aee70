using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// clase que controla el estado del nivel
public class LevelController : MonoBehaviour
{
	// estados del nivel
	public enum LevelState
	{
		playing,
		loseGame
	}

	public LevelState currentLevelState = LevelState.playing;

	// vida extra que el nivel le da al coche
	public float extraLifePoints;
	// continuaciones que permite el checkpoint
	public int numberOfContinues = 1;

	// evento llamado cuando se pierde el nivel
	public Action onLoseGame = delegate {};

	private int coins;
	// si el nivel se recarga desde el checkpoint
	private static bool fromCheckPoint;

	void Awake ()
	{
		SingletonManager.Instance.levelController = this;
	}

	void Start ()
	{
		// el checkpoint arranca con el primer nivel y se conserva entre recargas
		if (FindObjectOfType<CheckPointController> () == null) {
			new GameObject ("CheckPointController").AddComponent<CheckPointController> ().numberOfcontinues = numberOfContinues;
		} else if (fromCheckPoint) {
			SingletonManager.Instance.checkPointController.StartFromCheckPoint ();
		}
		fromCheckPoint = false;

		CarController car = SingletonManager.Instance.carController;
		car.onLoseByFuel += LoseByFuel;
		car.GetComponent<HealthController> ().MaxLifePoints = extraLifePoints;
	}

	// función que cambia el estado del nivel
	public void SwitchState (LevelState newState)
	{
		currentLevelState = newState;

		if (newState == LevelState.loseGame) {
			// el coche se rompe y se avisa de la derrota
			SingletonManager.Instance.carController.SwitchCarState (CarController.CarState.broken);
			onLoseGame ();

			// se ofrece continuar mientras el checkpoint lo permita
			if (SingletonManager.Instance.checkPointController.CanContinue ()) {
				SingletonManager.Instance.guiController.StartContinueGameCountDown ();
			} else {
				EndLoseLevel (true);
			}
		}
	}

	// función que termina el nivel perdido
	public void EndLoseLevel (bool showScore)
	{
		SingletonManager.Instance.guiController.StopContinueGameCountDown ();
		if (showScore) {
			SingletonManager.Instance.guiController.ShowScore ();
		}
	}

	// función que vuelve a empezar el nivel desde el checkpoint
	public void ResetLevel ()
	{
		fromCheckPoint = true;
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
	}

	// se pierde el nivel al acabarse el fuel
	void LoseByFuel ()
	{
		SwitchState (LevelState.loseGame);
	}

	// monedas conseguidas en el nivel
	public int Coins {
		get {
			return coins;
		}
		set {
			coins = value;
		}
	}
}
