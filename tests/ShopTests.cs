// The shop: picking and buying a product (the billing stand-in declines), what a paid purchase adds,
// the premium lock, restore, and the chest paid by watching ads.
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// Each test starts the game afresh and reads purchases back from PlayerPrefs, because a paid
/// product only ever shows up as stock under these keys.
/// </summary>
public class ShopTests
{
    [Fact]
    public void PickingAProductShowsItAndBuyingItIsDeclined()
    {
        Play.Start();
        // Loading the Shop scene sets up purchasing, and the test sees it only as the logged
        // "OnInitialized: PASS" line.
        Assert.Contains("OnInitialized: PASS", Play.Run("load Shop"));
        // Selecting a product fills the price and description texts, spawns one preview vessel and
        // hands the product id to the Buy button.
        Play.Run("click slicedplatform3");
        Assert.Contains("text=\"Price: $2.99\"", Play.Show("PriceText"));
        Assert.Contains("3x Sliced Vessel", Play.Show("DescriptionText"));
        Assert.Single(Engine.FindActive("SlicedVessel(Clone)"));
        Assert.Equal("slicedplatform3", Host.Find("Buy").GetComponent<PurchaseScript>().productId);

        // The short wait gives the declined payment time to reach the failure handler, which then
        // writes the log line, the debug text, the icon and the sound.
        var log = Play.Run("click Buy", "wait 0.1");
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'slicedplatform3', PurchaseFailureReason: PaymentDeclined", log);
        Assert.Contains("text=\"Fail to buy...\"", Play.Show("DebugText"));
        Assert.Single(Engine.FindActive("FailedIcon(Clone)"));
        Assert.Contains("clip=Fail playing", Play.Show("IAPManager"));
        // A failed purchase adds nothing, so the sliced stock stays at the 0 of a new start.
        Assert.Equal(0, PlayerPrefs.GetInt("SplitPlatformToUse"));
        // The failure icon is gone one second later.
        Play.Run("wait 1");
        Assert.Empty(Engine.FindActive("FailedIcon(Clone)"));

        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer", Play.Run("click Restore"));
    }

    [Fact]
    public void APaidPurchaseAddsItsProductGroupsStock()
    {
        Play.Start();
        Play.Run("load Shop");
        // Each id goes straight to ProcessPurchase, which skips the Buy button and the payment
        // step.
        foreach (var id in new[] { "extravessel3", "movingplatform2", "slicedplatform1", "trampolineplatform3", "package2", "premium" })
            IAPManager.Instance.ProcessPurchase(new PurchaseEventArgs(new Product(id, ProductType.Consumable)));

        Assert.Equal(3, PlayerPrefs.GetInt("ExtraVesselToUse"));
        // Stock adds up across ids: movingplatform2 alone cannot give 4, so another id in the list
        // also adds moving platforms.
        Assert.Equal(4, PlayerPrefs.GetInt("MovingPlatformToUse"));
        Assert.Equal(3, PlayerPrefs.GetInt("SplitPlatformToUse"));
        Assert.Equal(5, PlayerPrefs.GetInt("TrampolinePlatformToUse"));
        Assert.Equal(1, PlayerPrefs.GetInt("Premium"));
        // Six ids give six paid icons, one for each purchase.
        Assert.Equal(6, Engine.FindActive("PaidIcon(Clone)").Length);

        // The scene is reloaded so that the premium button reads Premium=1 again and comes up
        // locked.
        Play.Run("load Shop");
        Assert.Contains("premium is not interactable", Play.Run("click premium")[0]);
    }

    [Fact]
    public void TheAdChestOpensAfterItsTiersAdsWithATieredReward()
    {
        Play.Start();
        Play.Run("load Shop");
        // Open stays locked until a tier is chosen.
        Assert.Contains("Open is not interactable", Play.Run("click Open")[0]);
        Play.Run("click \"Tier 3\"");
        Assert.Contains("color=RGBA(1.000, 0.000, 0.000, 1.000)", Play.Show("Overlay2"));

        // For Tier 3 the chest opens only after three ads, and Open is then locked for that cycle.
        var log = Play.Run("click Open");
        Assert.Contains("Ended Ad (x3)", log);
        Assert.Contains("state=ChestOpen", Play.Show("AdChestButton"));
        Assert.Contains("interactable=False", Play.Show("Open"));
        // The reward can only be taken after a 1.6 second wait. Because the reward is picked at
        // random, the test only checks that the stock keys add up to more than zero.
        Play.Run("wait 1.6", "click AdReward", "wait 0.1");
        Assert.DoesNotContain("text=\"\"", Play.Show("AdRewardText"));
        Assert.True(new[] { "ExtraVesselToUse", "MovingPlatformToUse", "SplitPlatformToUse", "TrampolinePlatformToUse", "Premium" }
            .Sum(k => PlayerPrefs.GetInt(k)) > 0);

        // A second click closes the reward and returns the chest to idle, which allows a new tier
        // choice.
        Play.Run("click AdReward");
        Assert.Contains("state=IdleChest", Play.Show("AdChestButton"));
        Assert.Contains("inactive", Play.Show("AdReward"));
        Play.Run("click \"Tier 1\"");
        Assert.Contains("color=RGBA(1.000, 0.922, 0.016, 1.000)", Play.Show("AdChestButton"));
    }
}
