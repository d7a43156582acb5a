/*
 * Checks the gem shop, purchase handling, the rewarded video, the store catalogue and the
 * gem-spend confirmation against the built scene. Purchases add gems only while the static
 * answerPaidForTests flag is set, so the one test that sets it restores it in a finally block,
 * keeping later tests on the unpaid path.
 */
using Soomla.Store;
using UnityEngine;
using Xunit;

public class StoreTests : SceneTest
{
    const string gems100 = "com.example.age.of.kingdom.offline.empire.100.diamonds";
    InAppManager inApp { get { return Get<InAppManager>("InAppManager"); } }

    [Fact]
    public void GetMoreGemsDialogShowsWithTheClickAndHides()
    {
        // Output captures what ShowGetMoreGemsDialog writes, which shows that opening the dialog
        // plays the click sound.
        Assert.Contains("Playing ClickSound", Output(inApp.ShowGetMoreGemsDialog));
        Assert.True(inApp.GetMoreGemsDialog.activeSelf);
        inApp.HideGetMoreGemsDialog();
        Assert.False(inApp.GetMoreGemsDialog.activeSelf);
    }

    [Fact]
    public void AnUnpaidPurchaseAddsNoGems()
    {
        inApp.BuyPackage(gems100);
        Assert.Equal(20, stats.crystals);
    }

    [Fact]
    public void APaidPurchaseAddsItsPacksGemsAndRefreshesTheBuildMenu()
    {
        GSSInAppPurchases.answerPaidForTests = true;
        try
        {
            stats.level = 3;
            // A paid 100-gem pack takes gems from 20 to 120, updates the gem label and refreshes
            // the build menu, so the level-3 lock is gone.
            inApp.BuyPackage(gems100);
            Assert.Equal(120, stats.crystals);
            Assert.Equal("120", stats.crystalsText.text);
            Assert.False(Shown("LockLevel3"));
            inApp.BuyPackage("com.example.age.of.kingdom.offline.empire.8000.diamonds");
            Assert.Equal(8120, stats.crystals);
            // Buying this id leaves the gem count unchanged.
            inApp.BuyPackage("com.example.age.of.kingdom.offline.empire.7.diamonds");
            Assert.Equal(8120, stats.crystals);
        }
        finally
        {
            // Reset even when an assert fails, because the static flag would otherwise carry over
            // into other tests.
            GSSInAppPurchases.answerPaidForTests = false;
        }
    }

    [Fact]
    public void ARewardedVideoAddsTwoGemsOnceEvenAfterAReload()
    {
        Engine.Frame();
        // Keeps the Stats object from before the rebuild, to show that only the rebuilt scene's
        // stats receive the reward.
        Stats before = stats;
        SceneBuilder.Build();
        Engine.Frame();
        inApp.ShowRewardedVideoAd();
        // The live stats gain 2 gems (20 to 22) while the stats from before the reload stay at 20.
        Assert.Equal(new[] { 22, 20 }, new[] { stats.crystals, before.crystals });
    }

    [Fact]
    public void TheStoreHasAGoodPerSkuOfItsKind()
    {
        ConsoliStore store = Get<ConsoliStore>("ConsoliStore");
        // Changing the sixth SKU to lifetime before GetGoods makes it come back as a LifetimeVG,
        // while the first stays a SingleUseVG.
        PELDERIXInAppPurchases.instance.SKUS[5].productType = PELDERIXInAppPurchases.product.lifetime;
        VirtualGood[] goods = store.GetGoods();
        Assert.Equal(6, goods.Length);
        Assert.IsType<SingleUseVG>(goods[0]);
        Assert.Equal(gems100, goods[0].ItemId);
        Assert.IsType<LifetimeVG>(goods[5]);
    }

    [Fact]
    public void ConfirmationAsksForTheGemsAndRunsTheCallbackOnYes()
    {
        ConfirmationDialogScript confirmation = ConfirmationDialogScript.Instance;
        int yes = 0;
        confirmation.ShowConfirmationDialog(() => yes++, 30);
        Assert.Equal("Are you sure want to spend 30 Gems", Text(confirmation, "Msg"));
        Assert.True(Shown("ConfirmationDialog"));
        // Yes runs the callback once; No then hides the dialog without running it again.
        confirmation.YesClicked();
        Assert.Equal(1, yes);
        confirmation.NoClicked();
        Assert.False(Shown("ConfirmationDialog"));
    }
}
