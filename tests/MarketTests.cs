/*
 * Checks the market through the IAPManager on the game manager: buy calls log their analytics
 * intent, and the store answers with a failure, so nothing is granted. Purchases whose receipts
 * fail validation are completed without any grant, while direct grants are saved at once and
 * survive a relaunch.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MarketTests : GameTest
{
	IAPManager Store { get { return gm.GetComponent<IAPManager>(); } }

	[Fact]
	public void BuyButtonsLogTheIntentAndTheStoreAnswersUnpaid()
	{
		Launch();
		Run("tap MarketButton");
		Frames(1);
		Assert.Equal(GManager.GameStatus.Market, gm.gameStatus);
		Run("call GameManager IAPManager.BuyConsumable_15lives");
		Run("call GameManager IAPManager.BuyConsumable_50lives");
		Run("call GameManager IAPManager.BuyConsumable_100lives");
		Run("call GameManager IAPManager.BuyConsumable_200kMoney");
		Run("call GameManager IAPManager.BuyNonConsumable_NOADS");
		foreach (string e in new[] { "IntentBuy_15Lives_IAP", "IntentBuy_50Lives_IAP", "IntentBuy_100Lives_IAP", "IntentBuy_200k_money_IAP", "IntentBuy_NOADS_IAP" })
			Assert.Contains("[analytics] " + e, Log);
		// Only the no-ads purchase is checked for its failure line.
		Assert.Contains("OnPurchaseFailed: FAIL. Product: 'nonconsumable_noads'", Log);
		Assert.Equal(0, gm.lives);
		Assert.Equal(0, gm.money);
		Assert.False(gm.noAds);

		Run("call GameManager IAPManager.RestorePurchases");
		Assert.Contains("RestorePurchases FAIL. Not supported on this platform", Log);

		// The failed panel is shown by hand so that going home can be seen to hide it.
		gm.Market_IAP_FAILED_PANEL.SetActive(true);
		Run("tap Market_buttonGoHome");
		Frames(1);
		Assert.Equal(GManager.GameStatus.Home, gm.gameStatus);
		Assert.False(gm.Market_IAP_FAILED_PANEL.activeSelf);
	}

	[Fact]
	public void AReceiptThatFailsValidationGrantsNothing()
	{
		Launch();
		foreach (string id in new[] { IAPManager.consumable_15lives, IAPManager.consumable_200kmoney, IAPManager.nonconsumable_noads, "unknown" }) {
			// Every id, no-ads included, is defined as a consumable here.
			var product = new Product(new ProductDefinition(id, ProductType.Consumable));
			// ProcessPurchase answers Complete even when the receipt is rejected.
			Assert.Equal(PurchaseProcessingResult.Complete, Store.ProcessPurchase(new PurchaseEventArgs(product)));
		}
		Assert.Contains("Invalid receipt, not unlocking content", Log);
		Assert.Equal(0, gm.lives);
		Assert.Equal(0, gm.money);
		Assert.False(gm.noAds);
		Assert.False(gm.Market_IAP_FAILED_PANEL.activeSelf);
		Assert.DoesNotContain("Bought_", Log);
	}

	[Fact]
	public void GrantsBehindTheReceiptCheckAreSavedAtOnce()
	{
		// 2 saved lives plus 15 bought give 17.
		Launch(("Lives", 2));
		gm.IAP_BoughtLives(15);
		gm.IAP_BoughtMoney(200000);
		gm.SetNoADS();
		// Relaunch builds a new host on the same prefs file, so only values already saved come
		// back.
		Relaunch();
		Assert.Equal(17, gm.lives);
		Assert.Equal(200000, gm.money);
		Assert.True(gm.noAds);
	}
}
