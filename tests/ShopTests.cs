/*
 * Checks the coin and car shops. Off the device purchases are granted straight away, while on
 * Android they go through Bridge, which the tests feed with prices, approvals, ads and refunds.
 * Prices is the store report given to TestLoadStore, keyed by product id. The assertions read
 * coins, purchase flags, the multiplier, sounds and price labels.
 */
using System.Collections.Generic;
using AlleTro;
using UnityEngine;
using Xunit;
using static World;

public class ShopTests
{
	static Dictionary<string, string> Prices ()
	{
		return new Dictionary<string, string> { { "stack_of_coins", "1,09 €" }, { "pile_of_coins", "2,29 €" }, { "vault_of_coins", "5,49 €" }, { "second_car", "0,99 €" } };
	}

	[Fact]
	public void CoinPacksOffTheDeviceAreGrantedAtOnce ()
	{
		Play ();
		// Before any store report, the labels show the built-in price text.
		Assert.Equal ("0.99€", Label ("StackPrice"));
		Assert.Equal ("1000", Label ("VaultCoins"));
		int coins = Game.CoinsEarned;
		Do ("send CoinShop BuyFirstPackCoins");
		Do ("send CoinShop BuySecondPackCoins");
		Do ("send CoinShop BuyThirdPackCoins");
		Do ("send CoinShop PurchaseFreeCoins");
		Do ("send CoinShop GrantSocialCoins");
		// The five grants are 100, 250 and 1000 from the packs, 50 free and 200 social, and each
		// one leaves a purchase sound playing.
		Assert.Equal (coins + 100 + 250 + 1000 + 50 + 200, Game.CoinsEarned);
		Assert.Equal (Game.CoinsEarned.ToString (), Label ("Coins"));
		Assert.Equal (5, Sounds ("coins purchase"));
	}

	[Fact]
	public void OnDeviceTheUnpaidStoreGrantsNothing ()
	{
		Play (RuntimePlatform.Android);
		Game.Car01Purchased = 0;
		// On Android with no store loaded, the price label reads BUY and nothing is granted.
		// PlayerBuying is still left set, and the car price comes back empty.
		Assert.Equal ("BUY", Label ("PilePrice"));
		int coins = Game.CoinsEarned;
		Do ("send CoinShop BuyFirstPackCoins");
		Do ("send CoinShop PurchaseFreeCoins");
		Assert.False (Game.carPurchasesManager.TryToPurchase (1));
		Assert.Equal (coins, Game.CoinsEarned);
		Assert.Equal (0, Game.Car01Purchased);
		Assert.True (Game.PlayerBuying);
		Assert.Equal ("", Game.carPurchasesManager.GetPrice (1));
	}

	[Fact]
	public void OnDeviceStoreReportsReachTheShopsThroughAppEventHandler ()
	{
		Play (RuntimePlatform.Android);
		Game.Car02Purchased = Game.Car03Purchased = 0;
		Bridge.TestLoadStore (Prices ());
		Assert.Equal ("5,49 €", Label ("VaultPrice"));
		// Car 1 takes the second_car price, and -1 gives the word Buy.
		Assert.Equal ("0,99 €", Game.carPurchasesManager.GetPrice (1));
		Assert.Equal ("Buy", Game.carPurchasesManager.GetPrice (-1));
		Bridge.TestApprovePurchases ();
		Bridge.TestOfferAd ("free-coins");
		int coins = Game.CoinsEarned;
		Do ("send CoinShop BuyThirdPackCoins");
		Do ("send CoinShop PurchaseFreeCoins");
		// 1050 is the 1000 pack plus the 50 free coins unlocked by the offered ad.
		Assert.Equal (coins + 1050, Game.CoinsEarned);
		// Purchasing -1 unlocks all three cars at once.
		Do ("send CarShop TryToPurchase -1");
		Assert.Equal (new[] { 1, 1, 1 }, new[] { Game.Car01Purchased, Game.Car02Purchased, Game.Car03Purchased });
		Bridge.TestRefund ("second_car");
		Assert.Equal (0, Game.Car01Purchased);
		Do ("send CoinShop BuyX2Coins");
		Assert.Equal (2, Game.X2Multiplier);
		Bridge.TestRefund ("double_coins");
		Assert.Equal (1, Game.X2Multiplier);
	}

	[Fact]
	public void DoubleCoinsNeverGoesAboveTwoAndGreysItsButton ()
	{
		Play ();
		Game.X2Multiplier = 1;
		Do ("send CoinShop BuyX2Coins");
		Do ("send CoinShop BuyX2Coins");
		// A second x2 purchase leaves the multiplier at 2.
		Assert.Equal (2, Game.X2Multiplier);
		UIButton button = GameObject.Find ("X2Price").GetComponent<UIButton> ();
		Assert.False (button.enabled);
		Assert.Equal (Color.grey, button.defaultColor);
		Assert.Equal ("DONE!", Label ("X2Price"));
		Do ("send CoinShop RefundX2Coins");
		Assert.Equal (1, Game.X2Multiplier);
	}

	[Fact]
	public void CarsOffTheDeviceAreGrantedWithOneSoundAndRefunded ()
	{
		Play ();
		Game.Car01Purchased = Game.Car02Purchased = Game.Car03Purchased = 0;
		Assert.True (Game.carPurchasesManager.TryToPurchase (2));
		Assert.Equal (1, Game.Car02Purchased);
		Assert.False (GameObject.Find ("UnlockAll").GetComponent<UIButton> ().enabled);
		// -1 buys the remaining cars, so the later car 3 purchase changes nothing, and only one
		// car purchase sound is left playing.
		Do ("send CarShop PurchaseCar -1");
		Do ("send CarShop PurchaseCar 3");
		Assert.Equal (new[] { 1, 1, 1 }, new[] { Game.Car01Purchased, Game.Car02Purchased, Game.Car03Purchased });
		Assert.Equal (1, Sounds ("car purchase"));
		Do ("send CarShop RefundCar -1");
		Assert.Equal (new[] { 0, 0, 0 }, new[] { Game.Car01Purchased, Game.Car02Purchased, Game.Car03Purchased });
	}
}
