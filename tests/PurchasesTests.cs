/*
 * Checks the purchases catalogue: lookups by ID, unlock events and which unlocks reach disk, box
 * unlocks, the no-ads and coin-doubling flags across relaunches, and price texts before and after
 * store prices arrive. Relaunch keeps the storage folder, so whatever is read back after it must
 * have been saved.
 */
using System.Linq;
using AlleTro;
using Purchases;
using UnityEngine;
using Xunit;

public class PurchasesTests : GameTest
{
	[Fact]
	public void CatalogueFindsByIdAndAnswersNullOrMinusOneForAnUnknownId()
	{
		PurchasesManager purchases = PurchasesManager.Instance;

		// An unknown ID gives null from the ById lookups and -1 from the index lookups.
		Assert.Same(purchases.Vehicles[1], purchases.GetVehicleById("chopper"));
		Assert.Equal(1, purchases.GetVehicleIndex("chopper"));
		Assert.Same(purchases.Characters[2], purchases.GetCharacterById("com.ws.free.motor.bike.ninja"));
		Assert.Equal(2, purchases.GetCharacterIndex("com.ws.free.motor.bike.ninja"));
		Assert.Equal(5, purchases.GetPackWithId("com.ws.free.motor.bike.boostpack").ImpulsesAmount);
		Assert.Null(purchases.GetVehicleById("unknown"));
		Assert.Equal(-1, purchases.GetVehicleIndex("unknown"));
		Assert.Null(purchases.GetCharacterById("unknown"));
		Assert.Equal(-1, purchases.GetCharacterIndex("unknown"));
		Assert.Null(purchases.GetPackWithId("unknown"));
	}

	[Fact]
	public void UnlocksAreSavedToDiskAndRaiseTheirEventOnceAndAnUnknownIdChangesNothing()
	{
		PurchasesManager purchases = PurchasesManager.Instance;
		int vehicleEvents = 0;
		int characterEvents = 0;
		purchases.OnVehicleUnlocked += () => vehicleEvents++;
		purchases.OnCharacterUnlocked += () => characterEvents++;

		purchases.UnlockVehicle("chopper");
		// Unknown IDs raise nothing, so the counts come only from chopper, index 2 and punk.
		// Refunding index 1 clears punk, which leaves only the ninja at index 2 unlocked.
		purchases.UnlockCharacter("unknown");
		purchases.UnlockVehicle("unknown");
		purchases.UnlockCharacter(2);
		purchases.UnlockCharacter("punk");
		purchases.RefundCharacter(1);

		Assert.Equal(1, vehicleEvents);
		Assert.Equal(2, characterEvents);
		Assert.Equal(new[] { false, true, false }, purchases.Vehicles.Select(vehicle => vehicle.Unlocked));
		Assert.Equal(new[] { false, false, true }, purchases.Characters.Select(character => character.Unlocked));
		// After the relaunch only saved flags remain, which shows that unlocks are written at once
		// and that the refund wrote its false too.
		Relaunch();
		Assert.True(GameData.LoadUnlockVehicle(1));
		Assert.True(GameData.LoadUnlockCharacter(2));
		Assert.False(GameData.LoadUnlockCharacter(1));
	}

	[Fact]
	public void BoxesSaveTheirFlagAndUnlockWithoutSavingAndUnlockAllRaisesOncePerItem()
	{
		PurchasesManager purchases = PurchasesManager.Instance;
		int vehicleEvents = 0;
		int characterEvents = 0;
		purchases.OnVehicleUnlocked += () => vehicleEvents++;
		purchases.OnCharacterUnlocked += () => characterEvents++;

		// Box unlocks save their box flag and unlock the item in memory, but leave the item's own
		// unlock flag on disk unset.
		purchases.UnlockCarBox(1);
		purchases.UnlockSkinBox(0);
		Assert.True(GameData.LoadUnlockCarBox(1) && purchases.Vehicles[1].Unlocked && !GameData.LoadUnlockVehicle(1));
		Assert.True(GameData.LoadUnlockSkinBox(0) && purchases.Characters[0].Unlocked && !GameData.LoadUnlockCharacter(0));

		purchases.UnlockAllVehicles();
		purchases.UnlockAllCharacters();
		// Four is one event from the box unlock plus one for each of the three vehicles from
		// UnlockAll; the characters add up the same way.
		Assert.Equal(4, vehicleEvents);
		Assert.Equal(4, characterEvents);
		Assert.All(purchases.Vehicles, vehicle => Assert.True(vehicle.Unlocked));
		Assert.All(purchases.Characters, character => Assert.True(character.Unlocked));
	}

	[Fact]
	public void NoAdsAndCoinsx2SurviveARestartUntilRefunded()
	{
		Host.Create<GameController>("GameController");
		PurchasesManager.Instance.BuyNoAds();
		PurchasesManager.Instance.BuyCoinsx2();
		Assert.True(GameController.instace.noAds && GameController.instace.coinsx2);

		// Both flags are read back into a new GameController after a relaunch, and the refunds are
		// saved too, so the flags stay off after the next relaunch.
		Relaunch();
		GameController controller = Host.Create<GameController>("GameController");
		Assert.True(controller.noAds && controller.coinsx2);
		PurchasesManager.Instance.RefundNoAds();
		PurchasesManager.Instance.RefundCoinsx2();
		Assert.False(controller.noAds || controller.coinsx2);

		Relaunch();
		controller = Host.Create<GameController>("GameController");
		Assert.False(controller.noAds || controller.coinsx2);
	}

	[Fact]
	public void PricesAreTheDefaultTextsUntilTheStoreHasLoadedAndCoinItemsShowCoins()
	{
		PurchasesManager purchases = PurchasesManager.Instance;
		Bridge.storeProducts["com.ws.free.motor.bike.superbike"] = "4,99 €";
		Bridge.storeProducts["com.ws.free.motor.bike.ninja"] = "1,99 €";

		// Coin items show 0 and their coin amounts. The first vehicle load still gives the default
		// $2.99 for the third vehicle; only later loads show the store's texts.
		purchases.LoadVehiclePrices();
		Assert.Equal(new[] { "0", "5000", "$2.99" }, purchases.Vehicles.Select(vehicle => vehicle.PriceText));
		purchases.LoadCharacterPrices();
		Assert.Equal(new[] { "0", "2500", "1,99 €" }, purchases.Characters.Select(character => character.PriceText));
		purchases.LoadVehiclePrices();
		Assert.Equal(new[] { "0", "5000", "4,99 €" }, purchases.Vehicles.Select(vehicle => vehicle.PriceText));
	}
}
