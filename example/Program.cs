// The engine's part of one short session on a phone: the device and its store, two cameras, the
// game's objects with their serialized fields set as a scene would, the first frame, then the
// game's own classes at work.
using System;
using System.Collections.Generic;
using System.Linq;
using AlleTro;
using Purchases;
using UnityEngine;

// Bridge sizes the Heyzap banner from these: 50 dp × 400 / 160 = 125 px, so its rect is (0, 1795,
// 1080, 125).
Screen.width = 1080;
Screen.height = 1920;
Screen.dpi = 400f;
// getProductLocalizedPrice returns these only after loadStore, and an empty string for any other
// id. purchasesPaid is never set, so purchases answer unpaid.
Bridge.storeProducts["com.ws.free.motor.bike.packstarter"] = "$0.99";
Bridge.storeProducts["com.ws.free.motor.bike.starterpackshop"] = "$1.99";
Bridge.storeProducts["com.ws.free.motor.bike.boostpack"] = "$2.99";
Bridge.storeProducts["com.ws.free.motor.bike.superbike"] = "$3.99";

new GameObject("Main Camera").AddComponent<Camera>();
new GameObject("Black Camera") { tag = "BlackCamera" }.AddComponent<Camera>();
// Host.Create adds each script to an inactive object, sets the listed fields, then activates it,
// so Awake and OnEnable see those fields. AppEventHandler must exist before a purchase, because
// buyProduct finds it by name.
Host.Create<GameController>("GameController");
Host.Create<AppEventHandler>("AppEventHandler");
Host.Create<ShopCharacter>("ShopCharacter");
Host.Create<PatternSystem>("PatternSystem");
Host.Create<ISN_GestureRecognizer>("ISN_GestureRecognizer").OnSwipe += direction => Console.WriteLine("Swiped " + direction);
GameObject moreAppsButton = new GameObject("More Apps Button");
Host.Create<TapdaqMoreApps>("More Apps", ("moreAppsButton", moreAppsButton), ("icon", new GameObject("More Apps Icon")));
Host.Create<TapdaqController>("Tapdaq");
AdMobAd ads = Host.Create<AdMobAd>("AdMob");

string[] labelFields = { "starterPackPrice", "starterPackImpulsesAmount", "starterPackShieldsAmount", "starterPackMultipliersAmount",
	"starterPackCoinsAmount", "starterPackBucksAmount", "boostPackPrice", "boostPackImpulsesAmount", "boostPackShieldsAmount",
	"boostPackMultipliersAmount", "boostPackCoinsAmount", "boostPackBucksAmount" };
// One label per field name, so the shop's fields and the printout below share the same objects.
Dictionary<string, UILabel> labels = labelFields.ToDictionary(field => field, field => new GameObject(field).AddComponent<UILabel>());
GameObject starterPack = new GameObject("Starter Pack");
GameObject boostPack = new GameObject("Boost Pack");
List<(string, object)> shopFields = labels.Select(label => (label.Key, (object)label.Value)).ToList();
shopFields.Add(("starterPack", starterPack));
shopFields.Add(("boostPack", boostPack));
// Its OnEnable runs inside Create and saves the offer start time to disk if none is stored yet.
shopFields.Add(("starterLimitedOfferController", Host.Create<TimerOfferController>("Starter Offer Timer")));
ShopBoostBannerController shop = Host.Create<ShopBoostBannerController>("Shop Boost Banner", shopFields.ToArray());
// Deactivating calls OnDisable. Reactivating it below calls OnEnable again but not Awake, and it
// misses the first Frame's Start.
shop.gameObject.SetActive(false);

// Runs Start on each active component not yet started, then the messages posted so far.
Host.Frame();

void PrintCameras()
{
	foreach (Camera camera in Camera.allCameras)
	{
		Console.WriteLine(camera.name + ": " + camera.rect);
	}
}

Console.WriteLine("== AdMob banner");
ads.initBanner();
ads.banner.RequestAd();
ads.banner.ShowAd();
PrintCameras();
ads.banner.HideAd();

Console.WriteLine("== Heyzap banner");
HeyzapBannerAdsManager.ShowHeyzapBannerAd();
// Bridge posts the banner's loaded callback instead of calling it, so it runs only inside this
// Frame.
Host.Frame();
PrintCameras();
HeyzapBannerAdsManager.HideHeyzapBannerAd();

Console.WriteLine("== Tapdaq");
Console.WriteLine("More apps button on: " + moreAppsButton.activeSelf);
Console.WriteLine("Start interstitial shown: " + TapdaqController.ShowInterstitial("start") + ", showing: " + TapdaqController.ShowingInterstitial);

Console.WriteLine("== Swipe");
// SendMessage finds the active object by name and calls each component's one-argument
// OnSwipeAction, private ones included.
GameObject.Find("ISN_GestureRecognizer").SendMessage("OnSwipeAction", "2");

Console.WriteLine("== Shop");
PurchasesManager.Instance.LoadVehiclePrices();
Console.WriteLine("Vehicle prices: " + string.Join(", ", PurchasesManager.Instance.Vehicles.Select(vehicle => vehicle.PriceText)));
shop.gameObject.SetActive(true);
foreach (KeyValuePair<string, UILabel> label in labels)
{
	Console.WriteLine(label.Key + ": " + label.Value.text);
}
// Any buyProduct call answers "id,False" at once through AppEventHandler, which saves no starter
// pack and passes false to its handlers.
shop.OnStarterPackClicked();
Console.WriteLine("After the store answered unpaid, starter pack shown: " + starterPack.activeSelf + ", boost pack shown: " + boostPack.activeSelf);
