/*
 * Sells in-game items through Unity IAP and records what was bought in PlayerPrefs. Start
 * registers sixteen product IDs with the store once per process, because the controller and
 * extension references are static and outlive scene reloads. The store answers through the
 * IStoreListener callbacks. Each public Buy method routes to BuyProductID, which only starts an
 * asynchronous purchase. The store then calls ProcessPurchase, which adds to item counters or sets
 * the premium flag and shows a short success effect, or OnPurchaseFailed, which shows the failure
 * effect.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class IAPManager : MonoBehaviour, IStoreListener {
    /// <summary>
    /// These are static, so they persist across scene loads and component instances. Both stay null
    /// until OnInitialized runs, and IsInitialized needs both to be set.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    //extra vessels IAP
    public static string productExtraVessel1 = "extravessel1";
    public static string productExtraVessel2 = "extravessel2";
    public static string productExtraVessel3 = "extravessel3";

    //movingPlatform IAP
    public static string productMovingPlatform1 = "movingplatform1";
    public static string productMovingPlatform2 = "movingplatform2";
    public static string productMovingPlatform3 = "movingplatform3";

    //slicedPlatform IAP
    public static string productSlicedPlatform1 = "slicedplatform1";
    public static string productSlicedPlatform2 = "slicedplatform2";
    public static string productSlicedPlatform3 = "slicedplatform3";

    //trampolinePlatform IAP
    public static string productTrampolinePlatform1 = "trampolineplatform1";
    public static string productTrampolinePlatform2 = "trampolineplatform2";
    public static string productTrampolinePlatform3 = "trampolineplatform3";

    //packages IAP
    public static string productPackage1 = "package1";
    public static string productPackage2 = "package2";
    public static string productPackage3 = "package3";

    //premium IAP
    public static string productPremium = "premium";

    /// <summary>
    /// These prefabs are spawned as one-second feedback after a purchase succeeds or fails.
    /// </summary>
    public GameObject paid;
    public GameObject failed;
    /// <summary>
    /// This holds only the most recent feedback instance. Each instance is scheduled for
    /// destruction when it is created, so overwriting the field leaves earlier ones to expire on
    /// their own.
    /// </summary>
    private GameObject boughtIcon;

    public AudioSource myAudio;
    public AudioClip purchase;
    public AudioClip fail;

    /// <summary>
    /// This status label is written throughout and must be assigned in the Inspector, because
    /// InitializePurchasing and IsInitialized write to it unconditionally and would throw
    /// otherwise.
    /// </summary>
    public Text textDebug;

    private static System.Action<bool> af;

    /// <summary>
    /// This static handle points to the IAPManager component that ran Awake most recently.
    /// </summary>
    public static IAPManager Instance { get; set; }

    /// <summary>
    /// Awake runs before any Start in the scene, so Instance is set before InitializePurchasing
    /// runs and before other scripts' Start methods can read it.
    /// </summary>
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // The static controller outlives this component, so an IAPManager in a reloaded scene
        // skips initialization once the store has already answered.
        if (m_StoreController == null)
        {
            this.InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        // This guard stops products from being registered twice after OnInitialized has stored the
        // references.
        if (IsInitialized())
        {
            return;
        }

        // Products are registered on this builder before Initialize, and BuyProductID can find
        // products only among the IDs added here.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // The vessel, platform and package products are consumable, so they can be bought
        // repeatedly and each purchase is granted once in ProcessPurchase.
        builder.AddProduct(productExtraVessel1, ProductType.Consumable);
        builder.AddProduct(productExtraVessel2, ProductType.Consumable);
        builder.AddProduct(productExtraVessel3, ProductType.Consumable);

        builder.AddProduct(productMovingPlatform1, ProductType.Consumable);
        builder.AddProduct(productMovingPlatform2, ProductType.Consumable);
        builder.AddProduct(productMovingPlatform3, ProductType.Consumable);

        builder.AddProduct(productSlicedPlatform1, ProductType.Consumable);
        builder.AddProduct(productSlicedPlatform2, ProductType.Consumable);
        builder.AddProduct(productSlicedPlatform3, ProductType.Consumable);

        builder.AddProduct(productTrampolinePlatform1, ProductType.Consumable);
        builder.AddProduct(productTrampolinePlatform2, ProductType.Consumable);
        builder.AddProduct(productTrampolinePlatform3, ProductType.Consumable);

        builder.AddProduct(productPackage1, ProductType.Consumable);
        builder.AddProduct(productPackage2, ProductType.Consumable);
        builder.AddProduct(productPackage3, ProductType.Consumable);

        builder.AddProduct(productPremium, ProductType.NonConsumable);

        // Passes the public key string to the builder's Google Play configuration.
        builder.Configure<IGooglePlayConfiguration>().SetPublicKey(@"GOOGLE_PLAY_PUBLIC_KEY");

        textDebug.text = "Builder Configured, Added Products";

        // Initialization is asynchronous: the result arrives later through OnInitialized or
        // OnInitializeFailed, and until then every Buy call takes the not-initialized branch.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Checks both static references. It also overwrites the debug label on every call, before
    /// callers write their own status.
    /// </summary>
    private bool IsInitialized()
    {
        textDebug.text = "Initialized is true";
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// Each public Buy method passes one fixed product ID to BuyProductID and returns at once; the
    /// items are granted later in ProcessPurchase.
    /// </summary>
    public void BuyExtraVessel1()
    {
        this.BuyProductID(productExtraVessel1);
    }

    public void BuyExtraVessel2()
    {
        this.BuyProductID(productExtraVessel2);
    }

    public void BuyExtraVessel3()
    {
        this.BuyProductID(productExtraVessel3);
    }

    public void BuyMovingPlatform1()
    {
        this.BuyProductID(productMovingPlatform1);
    }

    public void BuyMovingPlatform2()
    {
        this.BuyProductID(productMovingPlatform2);
    }

    public void BuyMovingPlatform3()
    {
        this.BuyProductID(productMovingPlatform3);
    }

    public void BuySlicedPlatform1()
    {
        this.BuyProductID(productSlicedPlatform1);
    }

    public void BuySlicedPlatform2()
    {
        this.BuyProductID(productSlicedPlatform2);
    }

    public void BuySlicedPlatform3()
    {
        this.BuyProductID(productSlicedPlatform3);
    }

    public void BuyTrampolinePlatform1()
    {
        this.BuyProductID(productTrampolinePlatform1);
    }

    public void BuyTrampolinePlatform2()
    {
        this.BuyProductID(productTrampolinePlatform2);
    }

    public void BuyTrampolinePlatform3()
    {
        this.BuyProductID(productTrampolinePlatform3);
    }

    public void BuyPackage1()
    {
        this.BuyProductID(productPackage1);
    }

    public void BuyPackage2()
    {
        this.BuyProductID(productPackage2);
    }

    public void BuyPackage3()
    {
        this.BuyProductID(productPackage3);
    }

    public void BuyPremium()
    {
        this.BuyProductID(productPremium);
    }

    /// <summary>
    /// Spawns the success prefab, plays the purchase clip on the shared AudioSource and removes the
    /// prefab instance after one second. Assigning the clip and calling Play restarts the source,
    /// which cuts off any sound it was already playing.
    /// </summary>
    void BoughtSuccessfully()
    {
        boughtIcon = Instantiate(paid);
        myAudio.clip = purchase;
        myAudio.Play();
        Destroy(boughtIcon, 1);
    }

    /// <summary>
    /// Works like BoughtSuccessfully but uses the failure prefab and clip. It is used for unknown
    /// or unavailable products and for failures the store reports.
    /// </summary>
    void BoughtUnsuccessfully()
    {
        boughtIcon = Instantiate(failed);
        myAudio.clip = fail;
        myAudio.Play();
        Destroy(boughtIcon, 1);
    }

    /// <summary>
    /// Starts a purchase for one ID but grants nothing itself; the outcome is delivered later to
    /// ProcessPurchase or OnPurchaseFailed.
    /// </summary>
    public void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            textDebug.text = "Buying Product...";
            // WithID returns null for an ID that was not added to the builder, and the check below
            // treats that like an unavailable product.
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // InitiatePurchase returns immediately; the store runs its own purchase flow and
                // answers through the listener callbacks.
                m_StoreController.InitiatePurchase(product);
                textDebug.text = "Purchasing product asychronously..." + product.ToString();
            }
            else
            {
                BoughtUnsuccessfully();

                textDebug.text = "Fail to buy...";
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            // Unlike the unavailable-product case, this branch shows no failure icon or sound,
            // only the label and the log.
            textDebug.text = "Fail to buy...";
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }
    // Restore purchases previously made by this customer.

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
            apple.RestoreTransactions((result) =>
            {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    // --- IStoreListener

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
    /// Both static references stay null here, so IsInitialized stays false and later purchase calls
    /// fail until InitializePurchasing is called again.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// The store calls this for each purchase it reports. It adds the product's amount to one or
    /// more PlayerPrefs counters; for example, MovingPlatformToUse at 4 plus movingplatform2
    /// becomes 6.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, productExtraVessel1, StringComparison.Ordinal))
        {
            // A missing key reads as 0, so the first purchase of extravessel1 stores 1.
            int numberOfExtraVessels = PlayerPrefs.GetInt("ExtraVesselToUse", 0);

            PlayerPrefs.SetInt("ExtraVesselToUse", numberOfExtraVessels + 1);

            BoughtSuccessfully();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, productExtraVessel2, StringComparison.Ordinal))
        {
            int numberOfExtraVessels = PlayerPrefs.GetInt("ExtraVesselToUse", 0);

            PlayerPrefs.SetInt("ExtraVesselToUse", numberOfExtraVessels + 2);

            BoughtSuccessfully();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, productExtraVessel3, StringComparison.Ordinal))
        {
            int numberOfExtraVessels = PlayerPrefs.GetInt("ExtraVesselToUse", 0);

            PlayerPrefs.SetInt("ExtraVesselToUse", numberOfExtraVessels + 3);

            BoughtSuccessfully();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, productMovingPlatform1, StringComparison.Ordinal))
        {
            int numberOfExtraPlatforms = PlayerPrefs.GetInt("MovingPlatformToUse", 0);

            PlayerPrefs.SetInt("MovingPlatformToUse", numberOfExtraPlatforms + 1);

            BoughtSuccessfully();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, productMovingPlatform2, StringComparison.Ordinal))
        {
            int numberOfExtraPlatforms = PlayerPrefs.GetInt("MovingPlatformToUse", 0);

            PlayerPrefs.SetInt("MovingPlatformToUse", numberOfExtraPlatforms + 2);

            BoughtSuccessfully();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, productMovingPlatform3, StringComparison.Ordinal))
        {
            int numberOfExtraPlatforms = PlayerPrefs.GetInt("MovingPlatformToUse", 0);

            PlayerPrefs.SetInt("MovingPlatformToUse", numberOfExtraPlatforms + 3);

            BoughtSuccessfully();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, productSlicedPlatform1, StringComparison.Ordinal))
        {
            // Sliced platform products are counted under the key SplitPlatformToUse, so any code
            // that reads this count must use that key.
            int numberOfExtraPlatforms = PlayerPrefs.GetInt("SplitPlatformToUse", 0);

            PlayerPrefs.SetInt("SplitPlatformToUse", numberOfExtraPlatforms + 1);

            BoughtSuccessfully();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, productSlicedPlatform2, StringComparison.Ordinal))
        {
            int numberOfExtraPlatforms = PlayerPrefs.GetInt("SplitPlatformToUse", 0);

            PlayerPrefs.SetInt("SplitPlatformToUse", numberOfExtraPlatforms + 2);

            BoughtSuccessfully();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, productSlicedPlatform3, StringComparison.Ordinal))
        {
            int numberOfExtraPlatforms = PlayerPrefs.GetInt("SplitPlatformToUse", 0);

            PlayerPrefs.SetInt("SplitPlatformToUse", numberOfExtraPlatforms + 3);

            BoughtSuccessfully();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, productTrampolinePlatform1, StringComparison.Ordinal))
        {
            int numberOfExtraPlatforms = PlayerPrefs.GetInt("TrampolinePlatformToUse", 0);

            PlayerPrefs.SetInt("TrampolinePlatformToUse", numberOfExtraPlatforms + 1);

            BoughtSuccessfully();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, productTrampolinePlatform2, StringComparison.Ordinal))
        {
            int numberOfExtraPlatforms = PlayerPrefs.GetInt("TrampolinePlatformToUse", 0);

            PlayerPrefs.SetInt("TrampolinePlatformToUse", numberOfExtraPlatforms + 2);

            BoughtSuccessfully();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, productTrampolinePlatform3, StringComparison.Ordinal))
        {
            int numberOfExtraPlatforms = PlayerPrefs.GetInt("TrampolinePlatformToUse", 0);

            PlayerPrefs.SetInt("TrampolinePlatformToUse", numberOfExtraPlatforms + 3);

            BoughtSuccessfully();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, productPackage1, StringComparison.Ordinal))
        {
            // A package adds the same amount to all three platform counters; for example, package1
            // with counts 0, 2 and 5 leaves 1, 3 and 6.
            int numberOfExtraPlatforms = PlayerPrefs.GetInt("MovingPlatformToUse", 0);
            PlayerPrefs.SetInt("MovingPlatformToUse", numberOfExtraPlatforms + 1);

            numberOfExtraPlatforms = PlayerPrefs.GetInt("SplitPlatformToUse", 0);
            PlayerPrefs.SetInt("SplitPlatformToUse", numberOfExtraPlatforms + 1);
            
            numberOfExtraPlatforms = PlayerPrefs.GetInt("TrampolinePlatformToUse", 0);
            PlayerPrefs.SetInt("TrampolinePlatformToUse", numberOfExtraPlatforms + 1);

            BoughtSuccessfully();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, productPackage2, StringComparison.Ordinal))
        {
            int numberOfExtraPlatforms = PlayerPrefs.GetInt("MovingPlatformToUse", 0);
            PlayerPrefs.SetInt("MovingPlatformToUse", numberOfExtraPlatforms + 2);

            numberOfExtraPlatforms = PlayerPrefs.GetInt("SplitPlatformToUse", 0);
            PlayerPrefs.SetInt("SplitPlatformToUse", numberOfExtraPlatforms + 2);

            numberOfExtraPlatforms = PlayerPrefs.GetInt("TrampolinePlatformToUse", 0);
            PlayerPrefs.SetInt("TrampolinePlatformToUse", numberOfExtraPlatforms + 2);

            BoughtSuccessfully();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, productPackage3, StringComparison.Ordinal))
        {
            int numberOfExtraPlatforms = PlayerPrefs.GetInt("MovingPlatformToUse", 0);
            PlayerPrefs.SetInt("MovingPlatformToUse", numberOfExtraPlatforms + 3);

            numberOfExtraPlatforms = PlayerPrefs.GetInt("SplitPlatformToUse", 0);
            PlayerPrefs.SetInt("SplitPlatformToUse", numberOfExtraPlatforms + 3);

            numberOfExtraPlatforms = PlayerPrefs.GetInt("TrampolinePlatformToUse", 0);
            PlayerPrefs.SetInt("TrampolinePlatformToUse", numberOfExtraPlatforms + 3);

            BoughtSuccessfully();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, productPremium, StringComparison.Ordinal))
        {
            // The flag is set to 1 rather than incremented, so buying or restoring premium again
            // leaves the same value.
            PlayerPrefs.SetInt("Premium", 1);

            BoughtSuccessfully();
        }
        // Or ... an unknown product has been purchased by this user.
        else
        {
            // An unrecognized ID grants nothing, but the method still goes on to return Complete
            // below.
            BoughtUnsuccessfully();

            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // The label is written for every branch, including the unrecognized-product one.
        textDebug.text = "Bought...";

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch.
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// The store calls this instead of ProcessPurchase when a purchase started in BuyProductID does
    /// not go through, and no PlayerPrefs value changes.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.

        textDebug.text = "Fail to buy...";

        this.BoughtUnsuccessfully();
        // This logs the store-specific ID rather than the product ID used elsewhere in this class.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
