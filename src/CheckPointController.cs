using UnityEngine;

/// <summary>
/// esta clase es para guardar entre niveles las monedas y puntos
/// y poder restaurarlos desde el ultimo checkpoint
/// Arranca cuando se desbloquea el continuar del nivel y se elimina cuando se pasa de nivel
/// </summary>
public class CheckPointController : MonoBehaviour {

	int currentCoins;
	int currentScore;
	public int numberOfcontinues;
	int continuesDone;
	bool isADSeen;

	/// <summary>
	/// Kept across scene loads so coins, score and continue count survive reloading a level.
	/// </summary>
	void Start () {
		SingletonManager.Instance.checkPointController=this;
		DontDestroyOnLoad(gameObject);
		isADSeen=false;
	}
	 
	/// <summary>
	/// Restores the stored coins, resets the score and uses up one continue.
	/// </summary>
	public void StartFromCheckPoint(){
		SingletonManager.Instance.levelController.Coins=currentCoins;
		SingletonManager.Instance.scoreController.Reset();
		continuesDone++;
	}

	/// <summary>
	/// Adds to the running totals rather than replacing them.
	/// </summary>
	public void UpdateCheckPoint(int coins, int points){
		currentCoins+=coins;
		currentScore+=points;
	}
	public int CurrentCoins {
		get {
			return currentCoins;
		}
		set {
			currentCoins = value;
		}
	}
	public int CurrentPoints {
		get {
			return currentScore;
		}
		set {
			currentScore = value;
		}
	}
	public void DestroyController(){
		Destroy(gameObject);
	}

	public bool IsADSeen {
		get {
			return isADSeen;
		}
		set {
			isADSeen = value;
		}
	}
	public int ContinuesDone {
		get {
			return continuesDone;
		}
		set {
			continuesDone =value;
		}
	}
	/// <summary>
	/// With numberOfcontinues at zero, continuing is never allowed.
	/// </summary>
	public bool CanContinue(){
		return continuesDone<numberOfcontinues?true:false;
	}
}
