using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;


/// <summary>
/// Sets up Unity IAP and grants purchased content through the GManager on the same GameObject.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
    GManager gm;

    public static string consumable_15lives = "consumable_fifteen_lives";
    public static string consumable_50lives = "consumable_fifty_lives";
    public static string consumable_100lives = "consumable_hundred_lives";
    public static string consumable_200kmoney = "consumable_two_hundred_thousand_money";
    public static string nonconsumable_noads = "nonconsumable_noads";

    /// <summary>
    /// These are static so they outlive this component. Start sees a set controller and skips
    /// initialization.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    private void Start()
    {
        gm = GetComponent<GManager>();
        if (m_StoreController == null)
            InitializePurchasing();
    }

    public void InitializePurchasing()
    {
        // Both references are set together in OnInitialized, so either being null means
        // initialization has not finished or has failed.
        if (IsInitialized())
            return;

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // These ids must match the product ids configured in each store.
        builder.AddProduct(consumable_15lives, ProductType.Consumable);
        builder.AddProduct(consumable_50lives, ProductType.Consumable);
        builder.AddProduct(consumable_100lives, ProductType.Consumable);
        builder.AddProduct(consumable_200kmoney, ProductType.Consumable);
        // No-ads is NonConsumable so its receipt persists and can be checked again in
        // OnInitialized.
        builder.AddProduct(nonconsumable_noads, ProductType.NonConsumable);

        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyConsumable_15lives()
    {
        // The analytics event is logged before the purchase is attempted, so it also counts
        // attempts that fail or never start.
        FirebaseManager.IntentBuy_15Lives_IAP();
        BuyProductID(consumable_15lives);
    }

    public void BuyConsumable_50lives()
    {
        FirebaseManager.IntentBuy_50Lives_IAP();
        BuyProductID(consumable_50lives);
    }

    public void BuyConsumable_100lives()
    {
        FirebaseManager.IntentBuy_100Lives_IAP();
        BuyProductID(consumable_100lives);
    }

    public void BuyConsumable_200kMoney()
    {
        FirebaseManager.IntentBuy_200k_money_IAP();
        BuyProductID(consumable_200kmoney);
    }

    public void BuyNonConsumable_NOADS()
    {
        FirebaseManager.IntentBuy_NOADS_IAP();
        BuyProductID(nonconsumable_noads);        
    }

    void BuyProductID(string productId)
    {
        {

            // If Purchasing has been initialized ...
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = m_StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                    // asynchronously.
                    m_StoreController.InitiatePurchase(product);
                }
                // Otherwise ...
                else
                {
                    // ... report the product look-up failure situation  
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            // Otherwise ...
            else
            {
                // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
                // retrying initiailization.
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }
    }
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
    /// <summary>
    /// Called by Unity IAP once the store is ready. This is the only place the static references
    /// are set.
    /// </summary>
    public void OnInitialized(IStoreController controller,
        IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;

        Product noadsProduct = m_StoreController.products.WithID(nonconsumable_noads);
        if(noadsProduct != null)
        {
            // A receipt here means no-ads was bought earlier, so ads are turned off again at each
            // initialization without a new purchase.
            if (noadsProduct.hasReceipt)
            {
               Debug.Log("Non Consumable NOADS receipt");
                // gm is assigned in Start before InitializePurchasing runs, so it is set by the
                // time this callback arrives.
                gm.SetNoADS();
            }
            else
            {            
                Debug.Log("Non Consumable NOADS has not receipt");
            }
        }
        else
        {            
            Debug.Log("Non Consumable NOADS = NULL");
        }

    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Content is granted only when the receipt validates and the id matches one of the constants
    /// above.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        bool validPurchase = true;

        // The validator checks the receipt against the store signing data and this app's
        // identifier.
        var validator = new CrossPlatformValidator(GooglePlayTangle.Data(),
        AppleTangle.Data(), Application.identifier);
        try
        {
          
            // Validate throws IAPSecurityException when the receipt fails the check, and that
            // withholds the content below.
            var result = validator.Validate(args.purchasedProduct.receipt);
            foreach (IPurchaseReceipt productReceipt in result)
            {
                Debug.Log(productReceipt.productID);
                Debug.Log(productReceipt.purchaseDate);
                Debug.Log(productReceipt.transactionID);
            }
        }
        catch (IAPSecurityException)
        {
            Debug.Log("Invalid receipt, not unlocking content");
            validPurchase = false;
        }

        // Ids are compared ordinally, so case and every character must match the constants.
        if (validPurchase)
        {
            // A consumable product has been purchased by this user.
            if (String.Equals(args.purchasedProduct.definition.id, consumable_15lives, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                gm.IAP_BoughtLives(15);


            }
            else if (String.Equals(args.purchasedProduct.definition.id, consumable_50lives, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                gm.IAP_BoughtLives(50);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, consumable_100lives, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                gm.IAP_BoughtLives(100);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, consumable_200kmoney, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                // Money and no-ads grants log an extra Firebase event. Lives grants do not.
                FirebaseManager.Bought_200k_money();


                gm.IAP_BoughtMoney(200000);
            }
            // A non-consumable product has been purchased by this user.
            else if (String.Equals(args.purchasedProduct.definition.id, nonconsumable_noads, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                FirebaseManager.Bought_NOADS();
                gm.SetNoADS();
            }
            // Or ... an unknown product has been purchased by this user.
            else
            {
                Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
                // A valid receipt with an unrecognised id shows the failure panel and grants
                // nothing.
                gm.Market_IAP_FAILED_PANEL.SetActive(true);
            }
        }
        
        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

    }
}
