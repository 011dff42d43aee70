/*
 * Covers data plumbing. Cross-promotion fields are read from a ParseObject with Android keys
 * preferred. Ad and product ids come from resources, and upgrades are applied to the car at start.
 * Saved player data is read again by a new SingletonManager from the prefs json in the persistent
 * data path.
 */
using System.Collections.Generic;
using System.IO;
using AlleTro;
using Parse;
using UnityEngine;
using Xunit;
using static World;

public class DataTests
{
	[Fact]
	public void CrossPromotionFieldsPreferTheAndroidValue ()
	{
		ParseObject promo = new ParseObject ("Promotion");
		promo["androidtitle"] = "Android";
		promo["title"] = "Generic";
		promo["androidorder"] = 0;
		promo["order"] = 3;
		promo["link"] = "url";
		Assert.Equal ("Android", CrossPromotionsUtils.GetOsParseField<string> ("title", promo));
		// The Android value 0 does not win here, since the generic 3 is expected. Link has no
		// Android key and falls back to the generic value.
		Assert.Equal (3, CrossPromotionsUtils.GetOsParseField<int> ("order", promo));
		Assert.Equal ("url", CrossPromotionsUtils.GetOsParseField<string> ("link", promo));
	}

	[Fact]
	public void CrossPromotionListsNeedEveryItemOfTheType ()
	{
		ParseObject promo = new ParseObject ("Promotion");
		promo["images"] = new List<object> { "a.png", "b.png" };
		promo["sizes"] = new List<object> { "small", 2 };
		Assert.Equal (new List<string> { "a.png", "b.png" }, CrossPromotionsUtils.GetOsParseFieldList<string> ("images", promo));
		// One item of another type, the 2 in sizes, gives null instead of a partial list.
		Assert.Null (CrossPromotionsUtils.GetOsParseFieldList<string> ("sizes", promo));
	}

	[Fact]
	public void AdsAndProductIdsComeFromTheirResources ()
	{
		Assert.Equal ("android-admob-premium-unit", AdsManagerData.Instance.AdmobPremiumAdUnit);
		Assert.Equal ("android-revmob-id", AdsManagerData.Instance.RevmobId);
		Assert.Equal ("double_coins", AppEventHandlerData.Instance.DoubleCoinsId);
	}

	[Fact]
	public void UpgradesRaiseTheCarAtStart ()
	{
		CarController car = Play ();
		Assert.Equal (350, car.maxTorqueAccelerate);
		Assert.Equal (40, car.CurrentFuel);
	}

	[Fact]
	public void SavedDataSurvivesARestart ()
	{
		Play ();
		// Deleting the prefs file first makes a fresh manager start from defaults, where
		// X2Multiplier is 1.
		File.Delete (Path.Combine (Application.persistentDataPath, "PlayerPrefs.json"));
		Assert.Equal (1, new SingletonManager ().X2Multiplier);
		Game.CoinsEarned = 1234;
		Game.X2Multiplier = 2;
		Game.Car03Purchased = 1;
		Game.SaveData ();
		SingletonManager restarted = new SingletonManager ();
		Assert.Equal (1234, restarted.CoinsEarned);
		Assert.Equal (2, restarted.X2Multiplier);
		Assert.Equal (1, restarted.Car03Purchased);
	}
}
