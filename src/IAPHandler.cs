using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Listener for Unity IAP. It registers four consumable products, fills the title and price labels,
/// and adds credits when a purchase is processed.
/// </summary>
public class IAPHandler : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// These are static so a later instance, such as one created after a scene reload, sees the
    /// existing connection and Start does not initialize again.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    // Product identifiers for all products capable of being purchased: 
    // "convenience" general identifiers for use with Purchasing, and their store-specific identifier 
    // counterparts for use with and outside of Unity Purchasing. Define store-specific identifiers 
    // also on each platform's publisher dashboard (iTunes Connect, Google Play Developer Console, etc.)

    // General product identifiers for the consumable products.
    private static string kProductIDConsumable1 = "consumable1";
    private static string kProductIDConsumable2 = "consumable2";
    private static string kProductIDConsumable3 = "consumable3";
    private static string kProductIDConsumable4 = "consumable4";

    // Store-specific product identifiers for the consumable products.
    private static string kProductNameConsumable1 = "com.spiel.gr2.pack5";
    private static string kProductNameConsumable2 = "com.spiel.gr2.pack2";
    private static string kProductNameConsumable3 = "com.spiel.gr2.pack3";
    private static string kProductNameConsumable4 = "com.spiel.gr2.pack4";

    /// <summary>
    /// The four arrays are read with the same index, so they need equal lengths of at least four to
    /// match the slots checked in Update.
    /// </summary>
    public Text[] ProductNames;
    public Text[] ProductPrices;

    public string[] ProductNamesPrefs;
    public string[] ProductPricePrefs;

    public GameObject LoadingPanel;
    List<string> ProductNamesStore = new List<string>();
    List<string> ProductPriceStore = new List<string>();
    void Start()
    {
        // Only the first instance initializes. OnInitialized does not run again for later
        // instances, so they show the titles and prices that OnInitialized cached in PlayerPrefs.
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
        else
        {
            for (int i = 0; i < ProductNames.Length; i++)
            {
                ProductNames[i].text = PlayerPrefs.GetString(ProductNamesPrefs[i]);
                ProductPrices[i].text = PlayerPrefs.GetString(ProductPricePrefs[i]);
            }
        }
    }

    void Update()
    {
        // The loading panel stays active until all four title labels hold text, from either
        // OnInitialized or the PlayerPrefs cache.
        if ( ProductNames[0].text == string.Empty || ProductNames[1].text == string.Empty || ProductNames[2].text == string.Empty || ProductNames[3].text
            == string.Empty )
        {
            LoadingPanel.gameObject.SetActive(true);
        }
        else
        {
            LoadingPanel.gameObject.SetActive(false);
        }
    }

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

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.

        builder.AddProduct(kProductIDConsumable1, ProductType.Consumable, new IDs()
        {
            { kProductNameConsumable1, AppleAppStore.Name },
            { kProductNameConsumable1, GooglePlay.Name },
        });
        // Every product uses the same store-specific ID for both Apple and Google Play.
        builder.AddProduct(kProductIDConsumable2, ProductType.Consumable, new IDs()
        {
            { kProductNameConsumable2, AppleAppStore.Name },
            { kProductNameConsumable2, GooglePlay.Name },
        });

        builder.AddProduct(kProductIDConsumable3, ProductType.Consumable, new IDs()
        {
            { kProductNameConsumable3, AppleAppStore.Name },
            { kProductNameConsumable3, GooglePlay.Name },
        });

        builder.AddProduct(kProductIDConsumable4, ProductType.Consumable, new IDs()
        {
            { kProductNameConsumable4, AppleAppStore.Name },
            { kProductNameConsumable4, GooglePlay.Name },
        });

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void BuyConsumable1()
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDConsumable1);
    }


    public void BuyConsumable2()
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDConsumable2);
    }
    public void BuyConsumable3()
    {

        BuyProductID(kProductIDConsumable3);
    }
    public void BuyConsumable4()
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDConsumable4);
    }

    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        try
        {
            // The try only covers starting the purchase. Its outcome arrives later through
            // ProcessPurchase or OnPurchaseFailed.
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = m_StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product: '{0}'", product.definition.id));
                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                    // asynchronously.
                    m_StoreController.InitiatePurchase(product);
                }
                // Otherwise ...
                else
                {
                    // ... report the product look-up failure situation  
                    Debug.Log("Buy Product ID: FAILED");
                }
            }
            // Otherwise ...
            else
            {
                // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
                // retrying initiailization.
                Debug.Log("BUY PRODUCT FAILED: Not Initialized");
            }
        }
        catch (Exception e)
        {
            Debug.Log("Buy ProductId Failed with exception: " + e);
        }

    }

    // Called from the Purchaser when IAP have finished initialising.
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Overall Purchasing system, configured with products for this application.
        Debug.Log("OnINITIALIZED: PASS");
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;

        // The index counts only purchasable products, so slots fill in the controller's order. An
        // unavailable product leaves the last slot empty, which keeps the loading panel shown.
        // More available products than label slots would index past the arrays.
        int index = 0;
        Debug.Log("Available items:");
        foreach (var item in controller.products.all)
        {
            if (item.availableToPurchase)
            {

                Debug.Log(string.Join(" - ",
                    item.metadata.localizedTitle,
                    item.metadata.localizedDescription,
                    item.metadata.isoCurrencyCode,
                    item.metadata.localizedPrice.ToString(),
                    item.metadata.localizedPriceString));
                Debug.Log(string.Empty + item.metadata.localizedTitle.Length);
                ProductNames[index].text = item.metadata.localizedTitle;
                Debug.Log(item.metadata.localizedTitle);
                ProductPrices[index].text = item.metadata.localizedPriceString;
                // This caches the values so later instances can fill their labels without waiting
                // for initialization.
                PlayerPrefs.SetString(ProductNamesPrefs[index], item.metadata.localizedTitle);
                PlayerPrefs.SetString(ProductPricePrefs[index], item.metadata.localizedPriceString);
                index++;
            }
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with ths user.
        Debug.Log("OnInitializedFailed Reason: " + error);
    }

    /// <summary>
    /// The credit amount comes from the localized title: the first two characters are dropped and
    /// the rest is parsed as an integer. For example, the title "x 250" adds 250 credits. A title
    /// shorter than two characters, or one whose remainder is not an integer, throws before any
    /// credit is saved.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        int credit = PlayerPrefs.GetInt("GRCredits");

        if (string.Equals(args.purchasedProduct.definition.id, kProductIDConsumable1, StringComparison.Ordinal))
        {

            Debug.Log("Pack 1");
            string cut = args.purchasedProduct.metadata.localizedTitle.Substring(2, args.purchasedProduct.metadata.localizedTitle.Length - 2);
            int cutCount = int.Parse(cut);
            credit += cutCount;
            PlayerPrefs.SetInt("GRCredits", credit);
            // Buying any of the four packs also sets AdsDisable to 1.
            PlayerPrefs.SetInt("AdsDisable", 1);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, kProductIDConsumable2, StringComparison.Ordinal))
        {
            Debug.Log("Pack 2");
            string cut = args.purchasedProduct.metadata.localizedTitle.Substring(2, args.purchasedProduct.metadata.localizedTitle.Length - 2);
            int cutCount = int.Parse(cut);
            credit += cutCount;
            PlayerPrefs.SetInt("GRCredits", credit);
            PlayerPrefs.SetInt("AdsDisable", 1);

        }
        else if (string.Equals(args.purchasedProduct.definition.id, kProductIDConsumable3, StringComparison.Ordinal))
        {
            Debug.Log("Pack 3");
            string cut = args.purchasedProduct.metadata.localizedTitle.Substring(2, args.purchasedProduct.metadata.localizedTitle.Length - 2);
            int cutCount = int.Parse(cut);
            credit += cutCount;
            PlayerPrefs.SetInt("GRCredits", credit);
            PlayerPrefs.SetInt("AdsDisable", 1);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, kProductIDConsumable4, StringComparison.Ordinal))
        {
            Debug.Log("Pack 4");
            string cut = args.purchasedProduct.metadata.localizedTitle.Substring(2, args.purchasedProduct.metadata.localizedTitle.Length - 2);
            int cutCount = int.Parse(cut);
            credit += cutCount;
            PlayerPrefs.SetInt("GRCredits", credit);
            PlayerPrefs.SetInt("AdsDisable", 1);
        }
        // This returns Complete for every product, including unrecognised IDs. That tells Unity
        // IAP the purchase is finished, so it is not delivered again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("On Purchase Failed. Product: '{0}', Product Failure reason: '{1}'", product.definition.storeSpecificId, failureReason));
    }
}
