// The Shop scene: the product toggles with their previews, Buy and Restore through IAPManager (the
// billing stand-in declines every purchase), and the chest paid by watching ads.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The shop view uses orthographic size 5.
    /// </summary>
    static void Shop()
    {
        Camera(5);
        var canvas = Canvas("Canvas");
        var shopPanel = UI("ShopPanel", canvas);
        var buy = Press("Buy", shopPanel, null, typeof(PurchaseScript));
        buy.onClick.AddListener(buy.GetComponent<PurchaseScript>().BuyProduct);
        Label("PriceText", shopPanel);
        Label("DescriptionText", shopPanel);
        // Portal sits at x = -5 and PortalEnd at x = 5, with a 1 by 2 collider on PortalEnd.
        UI("Portal", canvas).transform.position = new Vector3(-5, 0, 0);
        var portalEnd = UI("PortalEnd", canvas, typeof(ShopPortalEndScript));
        portalEnd.transform.position = new Vector3(5, 0, 0);
        Box(portalEnd, 1, 2);

        var products = UI("Products", shopPanel, typeof(ToggleGroup), typeof(ToggleManager));
        var group = products.GetComponent<ToggleGroup>();
        // Sixteen product toggles share one ToggleGroup, so turning one on turns the others off;
        // their turned-on action is empty, so Choice's listener runs nothing.
        foreach (var id in new[] { "extravessel1", "extravessel2", "extravessel3", "movingplatform1", "movingplatform2", "movingplatform3",
                     "slicedplatform1", "slicedplatform2", "slicedplatform3", "trampolineplatform1", "trampolineplatform2", "trampolineplatform3",
                     "package1", "package2", "package3", "premium" })
            Choice(id, products, group, () => { });
        var manager = products.GetComponent<ToggleManager>();
        // Each preview field gets a prefab tagged ShopVessel with a body child.
        manager.extraVessel = Preview("ExtraVessel");
        manager.movingVessel = Preview("MovingVessel");
        manager.slicedVessel = Preview("SlicedVessel");
        manager.trampolineVessel = Preview("TrampolineVessel");
        manager.premium = Preview("PremiumAdvertisement");

        // IAPManager plays its purchase and fail clips through its own audio source.
        var iap = Obj("IAPManager", null, typeof(AudioSource), typeof(IAPManager)).GetComponent<IAPManager>();
        iap.myAudio = iap.GetComponent<AudioSource>();
        iap.purchase = Sound("Purchase", 1);
        iap.fail = Sound("Fail", 1);
        // The paid and failed icons are made without a parent and become prefabs.
        iap.paid = Engine.Prefab(UI("PaidIcon", null, typeof(Image)));
        iap.failed = Engine.Prefab(UI("FailedIcon", null, typeof(Image)));
        iap.textDebug = Label("DebugText", canvas);
        Press("Restore", shopPanel, iap.RestorePurchases);
        BackButton(canvas);

        var adChest = UI("AdChest", canvas);
        UI("AdDust", adChest, typeof(ParticleSystem));
        // The ad reward's click calls ChestWasClicked on it directly.
        var prize = Press("AdReward", adChest, null, typeof(AudioSource), typeof(RandomizeAdChestScript));
        prize.onClick.AddListener(prize.GetComponent<RandomizeAdChestScript>().ChestWasClicked);
        prize.GetComponent<RandomizeAdChestScript>().tic = Sound("Tic", 0.05f);
        prize.GetComponent<RandomizeAdChestScript>().rewardHere = Sound("RewardHere", 1);
        Label("AdRewardText", prize.gameObject);
        UI("AdStars", prize.gameObject).SetActive(false);
        var chest = UI("AdChestButton", adChest, typeof(Image), typeof(Animator), typeof(AudioSource), typeof(ChestButtonAdScript));
        Audio(chest, Sound("ChestOpen", 1));
        // Three overlay images sit under the ad chest.
        for (int i = 1; i <= 3; i++) UI("Overlay" + i, chest, typeof(Image));
        var script = chest.GetComponent<ChestButtonAdScript>();
        // Open calls ShowRewardedAd, while the Tier buttons call ChestClickedAd with 1, 2 or 3.
        Press("Open", adChest, script.ShowRewardedAd);
        for (int i = 1; i <= 3; i++)
        {
            // Copies i so that each Tier button passes its own number; without the copy, every
            // button would pass 4.
            int tier = i;
            Press("Tier " + tier, adChest, () => script.ChestClickedAd(tier));
        }
    }

    /// <summary>A product's preview prefab: it walks to the portal end, where its body is caught.</summary>
    static GameObject Preview(string name)
    {
        // The preview carries an Animator and a child named after it plus Body, with a 1 by 1
        // collider.
        var preview = Tagged("ShopVessel", UI(name, null, typeof(Animator)));
        Box(UI(name + "Body", preview), 1, 1);
        return Engine.Prefab(preview);
    }
}
