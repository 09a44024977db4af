/*
 * Builds the shop boost banner with its labels and pack objects wired by field name. Checks which
 * pack it shows, the prices and amounts it writes, the limited starter offer running out, and what
 * a starter purchase does.
 */
using System;
using System.Linq;
using AlleTro;
using UnityEngine;
using Xunit;

public class ShopBoostBannerTests : GameTest
{
	private const string LIMITED_STARTER = "com.ws.free.motor.bike.packstarter";
	private const string SHOP_STARTER = "com.ws.free.motor.bike.starterpackshop";
	private const string BOOST = "com.ws.free.motor.bike.boostpack";

	/// <summary>
	/// The order matters: it matches the order of the expected label texts in the first test.
	/// </summary>
	private static readonly string[] labelFields = { "starterPackPrice", "boostPackPrice", "starterPackImpulsesAmount",
		"starterPackShieldsAmount", "starterPackMultipliersAmount", "starterPackCoinsAmount", "starterPackBucksAmount",
		"boostPackImpulsesAmount", "boostPackShieldsAmount", "boostPackMultipliersAmount", "boostPackCoinsAmount", "boostPackBucksAmount" };

	private UILabel[] labels;
	private GameObject starterPack;
	private GameObject boostPack;

	private ShopBoostBannerController CreateShop()
	{
		Host.Create<AppEventHandler>("AppEventHandler");
		Host.Create<ShopCharacter>("ShopCharacter");
		Host.Create<PatternSystem>("PatternSystem");
		labels = labelFields.Select(field => new GameObject(field).AddComponent<UILabel>()).ToArray();
		starterPack = new GameObject("Starter Pack");
		boostPack = new GameObject("Boost Pack");
		return Host.Create<ShopBoostBannerController>("Shop Boost Banner", labelFields.Zip(labels, (field, label) => (field, (object)label))
			.Append(("starterPack", starterPack)).Append(("boostPack", boostPack))
			.Append(("starterLimitedOfferController", Host.Create<TimerOfferController>("Offer Timer"))).ToArray());
	}

	/// <summary>
	/// Turning the object off and on makes the banner refresh its packs and texts, as the
	/// assertions after each call show.
	/// </summary>
	private static void Reopen(ShopBoostBannerController shop)
	{
		shop.gameObject.SetActive(false);
		shop.gameObject.SetActive(true);
	}

	[Fact]
	public void OnceLoadedItShowsTheStarterPackAtTheOfferPriceUntilTheOfferHasRunOut()
	{
		Bridge.storeProducts[LIMITED_STARTER] = "$0.99";
		Bridge.storeProducts[SHOP_STARTER] = "$1.99";
		Bridge.storeProducts[BOOST] = "$2.99";
		Bridge.loadStore();
		ShopBoostBannerController shop = CreateShop();
		// Until a frame has run, nothing is written and the boost pack stays active.
		Assert.All(labels, label => Assert.Null(label.text));
		Assert.True(boostPack.activeSelf);

		Host.Frame();
		Reopen(shop);
		Assert.True(starterPack.activeSelf);
		Assert.False(boostPack.activeSelf);
		Assert.Equal(new[] { "$0.99", "$2.99", "X3", "X3", "X3", "X5000", "X50", "X5", "X5", "X2", "X10000", "X100" }, labels.Select(label => label.text));

		// An offer that started two days ago has run out, so the starter price falls back to the
		// shop starter product.
		GameData.SaveOfferStartTime(DateTime.UtcNow.AddDays(-2));
		Reopen(shop);
		Assert.Equal("$1.99", labels[0].text);
	}

	[Fact]
	public void StarterClickBuysTheShownOfferAndOnlyAPaidOneSwapsInTheBoostPack()
	{
		Bridge.storeProducts[LIMITED_STARTER] = "$0.99";
		Bridge.loadStore();
		ShopBoostBannerController shop = CreateShop();
		Host.Frame();
		Reopen(shop);

		// An unpaid purchase leaves the starter pack up.
		shop.OnStarterPackClicked();
		Assert.True(starterPack.activeSelf);
		// The handler has let go: a later paid result leaves the banner alone.
		GameObject.Find("AppEventHandler").SendMessage("OnTransactionResult", BOOST + ",True");
		Assert.True(starterPack.activeSelf);

		// Only a paid purchase hides the starter pack and shows the boost pack, and reopening
		// keeps it that way.
		Bridge.purchasesPaid = true;
		shop.OnStarterPackClicked();
		Assert.False(starterPack.activeSelf);
		Assert.True(boostPack.activeSelf);
		Reopen(shop);
		Assert.False(starterPack.activeSelf);
		Assert.True(boostPack.activeSelf);
	}
}
