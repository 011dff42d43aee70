using UnityEngine;

// clase del menú principal: monedas del jugador y botón de desbloquear todos los coches
public class MainMenu : MonoBehaviour
{
	public UILabel coinsLabel;
	public UIButton unlockAllButton;

	void Awake ()
	{
		SingletonManager.Instance.mainMenu = this;
	}

	void Start ()
	{
		SetCoins ();
	}

	// refresca el texto de las monedas
	public void SetCoins ()
	{
		coinsLabel.text = SingletonManager.Instance.CoinsEarned.ToString ();
	}

	public void DisableUnlockAllButton ()
	{
		unlockAllButton.enabled = false;
		unlockAllButton.defaultColor = Color.grey;
	}
}
