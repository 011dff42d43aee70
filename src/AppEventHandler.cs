using UnityEngine;

// recibe los avisos de la tienda y de los anuncios (mensajes al objeto "AppEventHandler")
public class AppEventHandler : MonoBehaviour
{
	public static bool isiOSorAndroid {
		get {
			return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
		}
	}

	// la tienda ha cargado: se muestran sus precios
	void OnStoreLoaded ()
	{
		SingletonManager.Instance.coinsPurchasesManager.SetPrices ();
	}

	// la tienda confirma una compra
	void OnProductPurchased (string productId)
	{
		AppEventHandlerData data = AppEventHandlerData.Instance;
		CoinPurchasesManager coinsManager = SingletonManager.Instance.coinsPurchasesManager;
		int car = CarIndex (productId);

		if (productId == data.StackOfCoinsId) {
			coinsManager.PurchaseFirstPackCoins ();
		} else if (productId == data.PileOfCoinsId) {
			coinsManager.PurchaseSecondPackCoins ();
		} else if (productId == data.VaultOfCoinsId) {
			coinsManager.PurchaseThirdPackCoins ();
		} else if (productId == data.DoubleCoinsId) {
			coinsManager.PurchaseX2Coins ();
		} else if (car != 0) {
			SingletonManager.Instance.carPurchasesManager.PurchaseCar (car);
		}
	}

	// la tienda avisa de una devolución
	void OnProductRefunded (string productId)
	{
		int car = CarIndex (productId);
		if (productId == AppEventHandlerData.Instance.DoubleCoinsId) {
			SingletonManager.Instance.coinsPurchasesManager.RefundX2Coins ();
		} else if (car != 0) {
			SingletonManager.Instance.carPurchasesManager.RefundCar (car);
		}
	}

	// el jugador ha visto un anuncio completo
	void OnAdWatched (string adTag)
	{
		if (adTag == "free-coins") {
			SingletonManager.Instance.coinsPurchasesManager.GrantFreeCoins ();
		} else if (adTag == "check-point") {
			SingletonManager.Instance.levelController.ResetLevel ();
		}
	}

	// índice del coche de un producto: -1 todos, 1 a 3 cada coche, 0 ninguno
	int CarIndex (string productId)
	{
		AppEventHandlerData data = AppEventHandlerData.Instance;
		string[] carIds = { data.UnLockAllId, data.SecondCarId, data.ThirdCarId, data.FourthCarId };
		int index = System.Array.IndexOf (carIds, productId);
		return index == 0 ? -1 : index < 0 ? 0 : index;
	}
}
