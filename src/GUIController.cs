using System;
using System.Collections;
using UnityEngine;

// clase que controla el interfaz del nivel
public class GUIController : MonoBehaviour
{
	// panel para continuar tras perder y su cuenta atrás
	public GameObject continuePanel;
	public UILabel countDownLabel;
	public int continueSeconds = 5;
	// panel de puntuación
	public GameObject scorePanel;
	public UILabel scoreLabel;
	// texto de perfect landing y tiempo que se muestra
	public GameObject perfectLandingLabel;
	public float perfectLandingTime = 2f;

	// eventos de pausa, vuelta al juego y puntuación
	public Action pauseAction = delegate {};
	public Action unPauseAction = delegate {};
	public Action enableScore = delegate {};

	void Awake ()
	{
		SingletonManager.Instance.guiController = this;
	}

	// botón de pausa
	public void Pause_Button ()
	{
		Time.timeScale = 0;
		pauseAction ();
	}

	// botón de vuelta al juego
	public void Resume_Button ()
	{
		Time.timeScale = 1;
		unPauseAction ();
	}

	// función que muestra la puntuación al terminar el nivel
	public void ShowScore ()
	{
		continuePanel.SetActive (false);
		scoreLabel.text = SingletonManager.Instance.scoreController.score.ToString ();
		scorePanel.SetActive (true);
		enableScore ();
	}

	public void ShowPerfectLandingLabels ()
	{
		perfectLandingLabel.SetActive (true);
		Invoke ("HidePerfectLandingLabels", perfectLandingTime);
	}

	void HidePerfectLandingLabels ()
	{
		perfectLandingLabel.SetActive (false);
	}

	public void StartContinueGameCountDown ()
	{
		continuePanel.SetActive (true);
		StartCoroutine ("ContinueGameCountDown");
	}

	public void StopContinueGameCountDown ()
	{
		StopCoroutine ("ContinueGameCountDown");
	}

	// si la cuenta atrás se acaba, el nivel termina perdido
	IEnumerator ContinueGameCountDown ()
	{
		for (int i = continueSeconds; i > 0; i--) {
			countDownLabel.text = i.ToString ();
			yield return new WaitForSeconds (1);
		}
		SingletonManager.Instance.levelController.EndLoseLevel (true);
	}
}
