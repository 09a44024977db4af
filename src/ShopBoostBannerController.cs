/*
 * Fills a shop banner with localized prices and item counts for a starter pack and a boost pack,
 * and starts their purchases. When enabled after pattern loading has completed, it shows the
 * starter pack until that pack is unlocked and the boost pack afterwards. The starter pack's price
 * and purchase use one of two product ids, depending on whether the timed offer has expired. A
 * purchase subscribes to the transaction-finished event, and a success hides the starter banner
 * and shows the boost banner before the handler unsubscribes.
 */
using UnityEngine;

public class ShopBoostBannerController : MonoBehaviour 
{
	[SerializeField]
	private UILabel starterPackPrice;

	[SerializeField]
	private UILabel boostPackPrice;

	[SerializeField]
	private UILabel starterPackImpulsesAmount;

	[SerializeField]
	private UILabel starterPackShieldsAmount;

	[SerializeField]
	private UILabel starterPackMultipliersAmount;

	[SerializeField]
	private UILabel starterPackCoinsAmount;

	[SerializeField]
	private UILabel starterPackBucksAmount;

	[SerializeField]
	private UILabel boostPackImpulsesAmount;

	[SerializeField]
	private UILabel boostPackShieldsAmount;

	[SerializeField]
	private UILabel boostPackMultipliersAmount;

	[SerializeField]
	private UILabel boostPackCoinsAmount;

	[SerializeField]
	private UILabel boostPackBucksAmount;

	[SerializeField]
	private GameObject starterPack;
	
	[SerializeField]
	private GameObject boostPack;

	[SerializeField]
	private TimerOfferController starterLimitedOfferController;

	private void OnEnable()
	{
		// Nothing is shown or filled before loading completes, so labels keep their earlier text
		// until the object is enabled again.
		if(PatternSystem.instance != null && PatternSystem.instance.GetLoadingComplete())
		{
			starterPack.SetActive(!ShopCharacter.Instance.IsStarterPackUnlocked ());
			boostPack.SetActive(ShopCharacter.Instance.IsStarterPackUnlocked ());
			setPrices();
			setStarterPackAmounts();
			setBoostPackAmounts();
		}
	}

	private void setPrices()
	{
		// This uses the same expiry test as OnStarterPackClicked, so the price shown belongs to
		// the product that is bought.
		starterPackPrice.text = AlleTro.Bridge.getProductLocalizedPrice (starterLimitedOfferController.OfferHasExpired() ? 
		                                                                 "com.ws.free.motor.bike.starterpackshop" : "com.ws.free.motor.bike.packstarter");
		boostPackPrice.text = AlleTro.Bridge.getProductLocalizedPrice ("com.ws.free.motor.bike.boostpack");
	}

	private void setStarterPackAmounts()
	{
		// Counts always come from the shop starter pack id, even while the price label shows the
		// limited offer's product.
		Purchases.Pack starterPack = Purchases.PurchasesManager.Instance.GetPackWithId ("com.ws.free.motor.bike.starterpackshop");
		// Each count gets an "X" prefix, so a value of 3 is shown as "X3".
		starterPackImpulsesAmount.text = "X" + starterPack.ImpulsesAmount;
		starterPackShieldsAmount.text = "X" + starterPack.ShieldsAmount;
		starterPackMultipliersAmount.text = "X" + starterPack.MultipliersAmount;
		starterPackBucksAmount.text = "X" + starterPack.BucksAmount;
		starterPackCoinsAmount.text = "X" + starterPack.CoinsAmount;
	}

	private void setBoostPackAmounts()
	{
		Purchases.Pack boostPack = Purchases.PurchasesManager.Instance.GetPackWithId ("com.ws.free.motor.bike.boostpack");
		boostPackImpulsesAmount.text = "X" + boostPack.ImpulsesAmount;
		boostPackShieldsAmount.text = "X" + boostPack.ShieldsAmount;
		boostPackMultipliersAmount.text = "X" + boostPack.MultipliersAmount;
		boostPackBucksAmount.text = "X" + boostPack.BucksAmount;
		boostPackCoinsAmount.text = "X" + boostPack.CoinsAmount;
	}

	public void OnStarterPackClicked()
	{
		buyPack (starterLimitedOfferController.OfferHasExpired() ? 
		         "com.ws.free.motor.bike.starterpackshop" : "com.ws.free.motor.bike.packstarter");
	}
	
	public void OnBoostPackClicked()
	{
		buyPack ("com.ws.free.motor.bike.boostpack");
	}
	
	
	private void buyPack(string packId)
	{
		// The handler is added before the loading check, and onTransactionFinished removes it
		// after one result, whether it succeeded or not.
		AppEventHandler.Instance.OnTransactionFinished += onTransactionFinished;
		if(PatternSystem.instance.GetLoadingComplete())
		{
			ShopCharacter.instance.buying = true;
			AlleTro.Bridge.buyProduct (packId);
		}
	}
	
	private void onTransactionFinished(bool succeded)
	{
		if (succeded) 
		{
			// The swap happens only while the starter banner is visible, and unlock state is not
			// checked again here.
			if(starterPack.activeSelf)
			{
				starterPack.SetActive(false);
				boostPack.SetActive(true);
			}
		}
		
		AppEventHandler.Instance.OnTransactionFinished -= onTransactionFinished;
	}

}
