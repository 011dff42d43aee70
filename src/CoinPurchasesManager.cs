/*
 * Sells coin packs, a coin doubler and free coins, and fills the shop's price labels. Each Buy
 * method sends a product id to the store bridge on iOS or Android; elsewhere it calls the matching
 * Purchase method directly. The Purchase and Grant methods add to the singleton's totals, save,
 * play a sound and ask the GUI scene controller to refresh through SendMessage("SetCoins"). The
 * instance registers itself on the singleton in both Awake and Start.
 */
using UnityEngine;
using AlleTro;

/// <summary>
/// One shop entry. Price is shown only outside iOS and Android, and numItems is the coin count a
/// pack grants.
/// </summary>
[System.Serializable]
public class ItemPurchase
{
  public float  price;	    
  public int    numItems;
  public UILabel priceLabel;
  public UILabel numItemsLabel;
}

public class CoinPurchasesManager : MonoBehaviour
{
    /// <summary>
    /// Packs in order stack, pile and vault. Indices 0, 1 and 2 are read by the three pack
    /// purchases and are matched by position to the product ids in SetPrices.
    /// </summary>
    public ItemPurchase[] coins;
	public ItemPurchase X2;
	public int freeCoins;
    public int socialCoins = 200;
    public AudioClip purchaseSound;
    public GameObject GUISceneController;
    
    void Awake()
    {
        Debug.Log("CoinPurchasesManager Awake()");
        SingletonManager.Instance.coinsPurchasesManager = this;
    }
    
    void Start()
    {
        Debug.Log("CoinPurchasesManager Start()");
        SingletonManager.Instance.coinsPurchasesManager = this;
        SetPrices();
    }
    
    public void SetPrices()
    {
        if (AppEventHandler.isiOSorAndroid)
        {
            // Store prices are used only when the store is both loaded and connected. Otherwise
            // the labels keep "BUY" until SetPrices runs again, and a store load is started.
            if (Bridge.IsStoreLoaded && Bridge.IsConnected)
            {
                string[] productIds = { 
                    AppEventHandlerData.Instance.StackOfCoinsId,
                    AppEventHandlerData.Instance.PileOfCoinsId,
                    AppEventHandlerData.Instance.VaultOfCoinsId
                };
                // Each index also reads the three-element productIds array, so coins must have at
                // most three entries here.
                for( int ind=0; ind<coins.Length; ind++)
                {
                    coins[ind].priceLabel.text = Bridge.getProductLocalizedPrice(productIds[ind]);
                    coins[ind].numItemsLabel.text = coins[ind].numItems.ToString();
                }
            } 
            else // put placeholder data
            {
                for( int ind=0; ind<coins.Length; ind++)
                {
               	 	coins[ind].priceLabel.text = "BUY";
                    coins[ind].numItemsLabel.text = coins[ind].numItems.ToString();
                }
                Bridge.loadStore();
            }
        } 
        else
        {
            for( int ind=0; ind<coins.Length; ind++)
            {
                // Outside mobile the inspector price gets a euro sign, so 1.99 becomes "1.99€".
                // ToString uses the current culture, so the separator may be a comma.
                coins[ind].priceLabel.text = coins[ind].price.ToString() + "€";
                coins[ind].numItemsLabel.text = coins[ind].numItems.ToString();
            }
        }
    }
    
    // X2 coins ----------------------------------------------------
    public void BuyX2Coins()
    {
        if (AppEventHandler.isiOSorAndroid)
        {
            SingletonManager.Instance.PlayerBuying = true;
            Bridge.buyProduct(AppEventHandlerData.Instance.DoubleCoinsId);
        } 
        else 
        {
            PurchaseX2Coins();
        }
    }
    
    public void PurchaseX2Coins()
    {
        // We need to check if the user has already bought the X2 
        // otherwise we could overwrite the multiplier setting it to 2
        if (SingletonManager.Instance.X2Multiplier == 1) 
        { 
            // The multiplier only ever goes from 1 to 2, so repeating the purchase leaves it at 2.
            SingletonManager.Instance.X2Multiplier++;
        }
        SingletonManager.Instance.SaveData();
        PlayPurchaseSound();
        // The upgrade manager may be absent from the scene. When it is present, its doubler button
        // is disabled, greyed and relabelled.
        if( SingletonManager.Instance.upgradeManager)
        {
            SingletonManager.Instance.upgradeManager.x2_Button.enabled = false;
        	SingletonManager.Instance.upgradeManager.x2_Button.defaultColor = Color.grey;
            SingletonManager.Instance.upgradeManager.x2_Price.text = "DONE!";
        }
    }

    public void RefundX2Coins()
    {
        SingletonManager.Instance.X2Multiplier = 1;
        SingletonManager.Instance.SaveData();
    }
    
    // Free coins --------------------------------------------------
    public void PurchaseFreeCoins()
    {
        if (AppEventHandler.isiOSorAndroid)
        {
            // On mobile no coins are added here; only the incentivized ad tagged "free-coins" is
            // shown.
            Bridge.showHZIncentivizedAd("free-coins");
        }
        else 
        {
            GrantFreeCoins();
        }
    }
    
    public void GrantFreeCoins()
    {
        SingletonManager.Instance.CoinsEarned += freeCoins;
        SingletonManager.Instance.SaveData();
        PlayPurchaseSound();
        // SendMessage calls SetCoins by name on the controller's components and logs an error if
        // none has it.
        GUISceneController.SendMessage("SetCoins");
    }
    
    public void GrantSocialCoins()
    {
        Debug.Log(":::::"+ Time.time + ":" + SingletonManager.Instance +" GUISC: "+GUISceneController);
        SingletonManager.Instance.CoinsEarned += socialCoins;
        SingletonManager.Instance.SaveData();
        PlayPurchaseSound();
        GUISceneController.SendMessage("SetCoins");
    }
    
    // Pack1 coins -------------------------------------------------
    public void BuyFirstPackCoins()
    {
        if (AppEventHandler.isiOSorAndroid)
        {
            SingletonManager.Instance.PlayerBuying = true;
            Bridge.buyProduct(AppEventHandlerData.Instance.StackOfCoinsId);
        } 
        else 
        {
            PurchaseFirstPackCoins();
        }
    }
    
    public void PurchaseFirstPackCoins()
    {
        // Adds the first pack's numItems; for example, 500 coins raise a total of 120 to 620.
        SingletonManager.Instance.CoinsEarned += coins[0].numItems;
        SingletonManager.Instance.SaveData();
        PlayPurchaseSound();
        GUISceneController.SendMessage("SetCoins");
    }
    
    // Pack2 coins -------------------------------------------------
    public void BuySecondPackCoins()
    {
        if (AppEventHandler.isiOSorAndroid)
        {
            SingletonManager.Instance.PlayerBuying = true;
            Bridge.buyProduct(AppEventHandlerData.Instance.PileOfCoinsId);
        } 
        else 
        {
            PurchaseSecondPackCoins();
        }
    }
    
    public void PurchaseSecondPackCoins()
    {
        SingletonManager.Instance.CoinsEarned += coins[1].numItems;
        SingletonManager.Instance.SaveData();
        PlayPurchaseSound();
        GUISceneController.SendMessage("SetCoins");
    }
    
    // Pack3 coins --------------------------------------------------
    public void BuyThirdPackCoins()
    {
        if (AppEventHandler.isiOSorAndroid)
        {
            SingletonManager.Instance.PlayerBuying = true;
            Bridge.buyProduct(AppEventHandlerData.Instance.VaultOfCoinsId);
        } 
        else 
        {
            PurchaseThirdPackCoins();
        }
    }
    
    public void PurchaseThirdPackCoins()
    {
        SingletonManager.Instance.CoinsEarned += coins[2].numItems;
        SingletonManager.Instance.SaveData();
        PlayPurchaseSound();
        GUISceneController.SendMessage("SetCoins");
    }
    
    void PlayPurchaseSound()
    {
        SingletonManager.Instance.audioManager.Play(purchaseSound, 
            Vector3.zero, false);
    }
    
}
