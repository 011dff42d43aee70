/*
 * Buys and refunds cars indexed 1 to 3, with -1 standing for all three at once. On iOS or Android
 * a purchase is passed to the store bridge and false is returned, so the unlock itself comes from
 * a later PurchaseCar call. Elsewhere the car is unlocked at once and true is returned. Ownership
 * is kept as 0/1 flags on the shared singleton, which is saved after every change.
 */
using UnityEngine;
using AlleTro;

public class CarsPurchasesManager : MonoBehaviour
{
    public AudioClip purchaseSound;

    void Start()
    {
        SingletonManager.Instance.carPurchasesManager = this;
    }
    
    /// <summary>
    /// Index 0 and any unknown index return the text "Buy". For example, index 2 returns the
    /// localized price of the third car's product.
    /// </summary>
    public string GetPrice(int indexCar)
    {
        switch (indexCar)
        {
            case 1: return Bridge.getProductLocalizedPrice(AppEventHandlerData.Instance.SecondCarId);
            case 2: return Bridge.getProductLocalizedPrice(AppEventHandlerData.Instance.ThirdCarId);
            case 3: return Bridge.getProductLocalizedPrice(AppEventHandlerData.Instance.FourthCarId);
            default: return "Buy";
        }
    }
    
    public bool TryToPurchase(int indexCar)
    {
        if (AppEventHandler.isiOSorAndroid)
        {
            // The buying flag is raised even when the index matches no case below, and then no
            // product is requested.
            SingletonManager.Instance.PlayerBuying = true;
		    switch (indexCar)
		    {
    		    case -1: Bridge.buyProduct(AppEventHandlerData.Instance.UnLockAllId); break;
                case 1: Bridge.buyProduct(AppEventHandlerData.Instance.SecondCarId); break;
                case 2: Bridge.buyProduct(AppEventHandlerData.Instance.ThirdCarId); break;
                case 3: Bridge.buyProduct(AppEventHandlerData.Instance.FourthCarId); break;
            }
        } 
        else
        {
            PurchaseCar(indexCar);
            return true;
        }
        return false;
        
    }
    
    public void PurchaseCar(int indexCar)
    {
        Debug.Log("Purchase car: "+indexCar);
        // Index n sets flag Car0nPurchased. An index matching no case changes no flag but still
        // plays the sound, saves and disables the unlock-all button.
        switch (indexCar)
        {
            case -1: SingletonManager.Instance.Car01Purchased = 1;
                      SingletonManager.Instance.Car02Purchased = 1;
                      SingletonManager.Instance.Car03Purchased = 1;
                      break;
            case 1: SingletonManager.Instance.Car01Purchased = 1; break;
            case 2: SingletonManager.Instance.Car02Purchased = 1; break;
            case 3: SingletonManager.Instance.Car03Purchased = 1; break;
        }
        PlayPurchaseSound();
        SingletonManager.Instance.SaveData();
        // deactivate the Unlock all cars button
        SingletonManager.Instance.mainMenu.DisableUnlockAllButton();
    }
    
    public void RefundCar(int indexCar)
    {
        Debug.Log("Refund car: "+indexCar);
        switch (indexCar)
        {
            case -1: SingletonManager.Instance.Car01Purchased = 0;
                      SingletonManager.Instance.Car02Purchased = 0;
                      SingletonManager.Instance.Car03Purchased = 0;
                      break;
            case 1: SingletonManager.Instance.Car01Purchased = 0; break;
            case 2: SingletonManager.Instance.Car02Purchased = 0; break;
            case 3: SingletonManager.Instance.Car03Purchased = 0; break;
        }
        SingletonManager.Instance.SaveData();
    }
    
    void PlayPurchaseSound()
    {
        // Plays only when no scene object named "Audio: " plus the clip name is found.
        if (!GameObject.Find("Audio: " + purchaseSound.name))
           SingletonManager.Instance.audioManager.Play(purchaseSound, Vector3.zero, false);
    }
}
