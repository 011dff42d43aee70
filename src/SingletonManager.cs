using UnityEngine;

// clase que guarda los controladores de la escena y los datos del jugador
public class SingletonManager
{
	private static SingletonManager instance;

	// controladores registrados por cada componente
	public CarController carController;
	public HealthController healthController;
	public SoundController soundController;
	public ParticleSystemController particleSystemController;
	public LevelController levelController;
	public GUIController guiController;
	public AudioManager audioManager;
	public UpgradeController upgradeController;
	public ScoreController scoreController;
	public CheckPointController checkPointController;
	public CoinPurchasesManager coinsPurchasesManager;
	public CarsPurchasesManager carPurchasesManager;
	public UpgradeManager upgradeManager;
	public MainMenu mainMenu;

	// datos guardados del jugador
	public int CoinsEarned;
	public int X2Multiplier;
	public int Car01Purchased;
	public int Car02Purchased;
	public int Car03Purchased;
	public bool PlayerBuying;

	// al crearse lee los datos guardados
	public SingletonManager ()
	{
		CoinsEarned = PlayerPrefs.GetInt ("CoinsEarned", 0);
		X2Multiplier = PlayerPrefs.GetInt ("X2Multiplier", 1);
		Car01Purchased = PlayerPrefs.GetInt ("Car01Purchased", 0);
		Car02Purchased = PlayerPrefs.GetInt ("Car02Purchased", 0);
		Car03Purchased = PlayerPrefs.GetInt ("Car03Purchased", 0);
	}

	public static SingletonManager Instance {
		get {
			if (instance == null) {
				instance = new SingletonManager ();
			}
			return instance;
		}
	}

	// función que guarda los datos del jugador
	public void SaveData ()
	{
		PlayerPrefs.SetInt ("CoinsEarned", CoinsEarned);
		PlayerPrefs.SetInt ("X2Multiplier", X2Multiplier);
		PlayerPrefs.SetInt ("Car01Purchased", Car01Purchased);
		PlayerPrefs.SetInt ("Car02Purchased", Car02Purchased);
		PlayerPrefs.SetInt ("Car03Purchased", Car03Purchased);
		PlayerPrefs.Save ();
	}
}
