using System;
using UnityEngine;
using UnityEngine.Purchasing;

// Deriving the class from IStoreListener enables it to receive messages from Unity Purchasing.
public class IAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static so the store connection outlives this component; an IAPManager in a later scene finds
    /// it set and skips initialization.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    // Product identifiers for the consumable products.
    public static string SORULA_50_ALTIN = "sorula50altin";   
    public static string SORULA_100_ALTIN = "sorula100altin";   
    public static string SORULA_250_ALTIN = "sorula250altin";   
    public static string SORULA_500_ALTIN = "sorula500altin";   
    public static string SORULA_5_CAN = "sorula5can";   
    public static string SORULA_10_CAN = "sorula10can";   
    public static string SORULA_25_CAN = "sorula25can";   

    /// <summary>
    /// Set by the most recent Awake. ProcessPurchase starts its reward coroutines on it, so it must
    /// point to an active object when a purchase arrives.
    /// </summary>
    public static IAPManager Instance { get; set; }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    /// <summary>
    /// Returns at once after OnInitialized has stored both references.
    /// </summary>
    public void InitializePurchasing() 
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Every id is registered as Consumable, so each can be bought again and is never restored
        // as owned.
        builder.AddProduct(SORULA_50_ALTIN, ProductType.Consumable);
        builder.AddProduct(SORULA_100_ALTIN, ProductType.Consumable);
        builder.AddProduct(SORULA_250_ALTIN, ProductType.Consumable);
        builder.AddProduct(SORULA_500_ALTIN, ProductType.Consumable);
        builder.AddProduct(SORULA_5_CAN, ProductType.Consumable);
        builder.AddProduct(SORULA_10_CAN, ProductType.Consumable);
        builder.AddProduct(SORULA_25_CAN, ProductType.Consumable);

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// Each wrapper buys one fixed product. The amount granted is decided in ProcessPurchase, not
    /// here.
    /// </summary>
    public void sorula50AltinAl()
    {
        BuyProductID(SORULA_50_ALTIN);
    }
    public void sorula100AltinAl()
    {
        BuyProductID(SORULA_100_ALTIN);
    }
    public void sorula250AltinAl()
    {
        BuyProductID(SORULA_250_ALTIN);
    }
    public void sorula500AltinAl()
    {
        BuyProductID(SORULA_500_ALTIN);
    }
    public void sorula5CanAl()
    {
        BuyProductID(SORULA_5_CAN);
    }
    public void sorula10CanAl()
    {
        BuyProductID(SORULA_10_CAN);
    }
    public void sorula25CanAl()
    {
        BuyProductID(SORULA_25_CAN);
    }

    /// <summary>
    /// On failure this only logs, when the store is not ready or the product is unavailable.
    /// Nothing is thrown or shown to the player.
    /// </summary>
    private void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            // Look up the Product reference with the general product identifier and the Purchasing 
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
            // ... report the fact Purchasing has not succeeded initializing yet.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    /// <summary>
    /// Purchasing stays uninitialized after this, and buy calls log "Not initialized" until a later
    /// InitializePurchasing succeeds.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Each branch maps one product id to an amount and a kind, "altin" or "can", which is
        // passed to gameManager for saving. The amount must agree with the product id, e.g.
        // sorula250altin grants 250.
        if (String.Equals(args.purchasedProduct.definition.id, SORULA_50_ALTIN, StringComparison.Ordinal))
        {
            Debug.Log("+50 Altın Aldınız. Güle Güle Kullanın.");
            Instance.StartCoroutine(gameManager.satinAlinanAltiniKaydetGM(50, "altin"));
        }
        else if (String.Equals(args.purchasedProduct.definition.id, SORULA_100_ALTIN, StringComparison.Ordinal))
        {
            Debug.Log("+100 Altın Aldınız. Güle Güle Kullanın.");
            Instance.StartCoroutine(gameManager.satinAlinanAltiniKaydetGM(100, "altin"));
        }
        else if (String.Equals(args.purchasedProduct.definition.id, SORULA_250_ALTIN, StringComparison.Ordinal))
        {
            Debug.Log("+250 Altın Aldınız. Güle Güle Kullanın.");
            Instance.StartCoroutine(gameManager.satinAlinanAltiniKaydetGM(250, "altin"));
        }
        else if (String.Equals(args.purchasedProduct.definition.id, SORULA_500_ALTIN, StringComparison.Ordinal))
        {
            Debug.Log("+500 Altın Aldınız. Güle Güle Kullanın.");
            Instance.StartCoroutine(gameManager.satinAlinanAltiniKaydetGM(500, "altin"));
        }
        else if (String.Equals(args.purchasedProduct.definition.id, SORULA_5_CAN, StringComparison.Ordinal))
        {
            Debug.Log("+5 Can Aldınız. Güle Güle Kullanın.");
            Instance.StartCoroutine(gameManager.satinAlinanAltiniKaydetGM(5, "can"));
        }
        else if (String.Equals(args.purchasedProduct.definition.id, SORULA_10_CAN, StringComparison.Ordinal))
        {
            Debug.Log("+10 Can Aldınız. Güle Güle Kullanın.");
            Instance.StartCoroutine(gameManager.satinAlinanAltiniKaydetGM(10, "can"));
        }
        else if (String.Equals(args.purchasedProduct.definition.id, SORULA_25_CAN, StringComparison.Ordinal))
        {
            Debug.Log("+25 Can Aldınız. Güle Güle Kullanın.");
            Instance.StartCoroutine(gameManager.satinAlinanAltiniKaydetGM(25, "can"));
        }
        else
        {
            // An unknown id is only logged, yet it still reaches the Complete return below, so the
            // store does not deliver it again.
            Debug.Log(string.Format("Satın Alma: BAŞARISIZ. Tanımlamayan Ürün: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch.
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// This logs the store-specific id rather than definition.id, so the text can differ from the
    /// constants above.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
