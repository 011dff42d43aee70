using UnityEngine;

// clase de la tienda de upgrades: botón y precio del x2
public class UpgradeManager : MonoBehaviour
{
	public UIButton x2_Button;
	public UILabel x2_Price;

	void Awake ()
	{
		SingletonManager.Instance.upgradeManager = this;
	}
}
