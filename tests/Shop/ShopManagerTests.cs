/*
 * Tests opening, navigating and closing the shop from the garden scene that LoadShopGarden builds.
 * Section jumps are checked through Gap, which reaches zero once a section's label sits at the
 * lock point. Tabs are checked by which button shows the On sprite. Daily content is keyed to the
 * day of the month stored in PlayerPrefs, and purchase counts are checked across one opening and
 * closing.
 */
using System;
using UnityEngine;
using Xunit;

namespace Shop;

public class ShopManagerTests : ShopTest
{
    [Fact] // the HUD's coin button opens the shop at the coins; its day is drawn; buy buttons jump; close restores
    public void HudButtonOpensTheShopAtCoinsAndCloseRestoresTheGarden()
    {
        LoadShopGarden();
        UI_SimulationDelegate.Instance.OnTouchCoinShopButton();
        Assert.True(Shop.IsShopOpening);
        Assert.False(Sim.MainCamera.enabled);
        Assert.True(Sim.ShopCamera.enabled);
        RunSeconds(1f);
        // From the HUD, the coins sit at label 5, the one label that no OpenShopTo value in the
        // theory below reaches.
        Assert.Equal(0f, Gap(5), 2);
        // Only the day of the month is stored, and a later opening compares against it to decide
        // whether to draw again.
        Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt("[Day]ShopReseting"));
        Assert.NotNull(CatShop.Instance.mSlots[1].sprite);
        Assert.Matches(@"^\d\d:\d\d:\d\d$", ((UnityEngine.UI.Text[])Field(Shop, "timeCoutDown"))[0].text);

        Shop.UIBuyDiamonds.onClick.Invoke();
        RunSeconds(1f);
        // Label 4 is also where OpenShopTo.Diamond lands.
        Assert.Equal(0f, Gap(4), 2);
        Shop.UICloseShop.onClick.Invoke();
        Assert.False(Shop.gameObject.activeSelf);
        Assert.True(Sim.MainCamera.enabled);
        Assert.False(Sim.ShopCamera.enabled);
        Assert.Null(AppManager.mCurrentActiveDialog);
    }

    [Theory] // each target brings its section's label to the lock point
    [InlineData(OpenShopTo.Cats, 0)]
    [InlineData(OpenShopTo.SaleOff, 1)]
    [InlineData(OpenShopTo.Offer, 2)]
    [InlineData(OpenShopTo.Gift, 3)]
    [InlineData(OpenShopTo.Diamond, 4)]
    [InlineData(OpenShopTo.Match3Angle, 0)]
    [InlineData(OpenShopTo.Match3Diamonds, 1)]
    [InlineData(OpenShopTo.Match3Coin, 2)]
    [InlineData(OpenShopTo.Match3CatGallob, 3)]
    [InlineData(OpenShopTo.Match3CatPaw, 4)]
    public void OpenShopJumpsToItsSection(OpenShopTo to, int label)
    {
        LoadShopGarden();
        bool closed = false;
        Sim.OpenShop(to, () => closed = true);
        RunSeconds(1f);
        // The garden targets and the match-3 targets reuse labels 0 to 4 in the same order.
        Assert.Equal(0f, Gap(label), 2);
        // The back key closes the shop and is expected to run the callback that was passed to
        // OpenShop.
        Shop.OnTouchBackKey();
        Assert.True(closed);
    }

    [Fact] // swipes move one tab at a time with no wrap; a tab's button opens it
    public void SwipesAndTabButtonsSwitchTabs()
    {
        LoadShopGarden();
        Sim.OpenShop(OpenShopTo.Toy, null);
        RunSeconds(1f);
        Assert.Same(On, Shop.UITabToys.image.sprite);
        // The swipes imply the tab order. A -500 drag moves from toys to merch, and a second one
        // stays on merch because there is no wrap. A +300 drag is not enough to move, while +500
        // returns to toys.
        Swipe(-500);
        Assert.Same(On, Shop.UITabMerch.image.sprite);
        // The tab left behind has its contents hidden.
        Assert.False(Shop.UIToysContents.gameObject.activeSelf);
        Swipe(-500);
        Assert.Same(On, Shop.UITabMerch.image.sprite);
        Swipe(300);
        Assert.Same(On, Shop.UITabMerch.image.sprite);
        Swipe(500);
        Assert.Same(On, Shop.UITabToys.image.sprite);
        Shop.UITabFeature.onClick.Invoke();
        RunSeconds(1f);
        Assert.Same(On, Shop.UITabFeature.image.sprite);
        Assert.Same(Off, Shop.UITabToys.image.sprite);
        // Opening the featured tab settles its contents at x 0.
        Assert.Equal(0f, Shop.UIFeatureContents.transform.localPosition.x, 2);
    }

    /// <summary>
    /// The pointer is pressed at x 500, moved by dx while still down, then released at the moved
    /// point, with one frame per step and a second to settle. A negative dx drags left.
    /// </summary>
    static void Swipe(float dx)
    {
        EngineHost.SetPointer(new Vector3(500, 900), true);
        EngineHost.Run(1);
        EngineHost.SetPointer(new Vector3(500 + dx, 900), true);
        EngineHost.Run(1);
        EngineHost.SetPointer(new Vector3(500 + dx, 900), false);
        RunSeconds(1f);
    }

    [Theory] // the cats and the sale are drawn again on a new day only, and kept for that day
    [InlineData(0, false)]
    [InlineData(1, true)]
    public void CatsAndSaleAreDrawnOncePerDay(int daysSinceReset, bool drawn)
    {
        // Worked case: daysSinceReset 1 stores yesterday's day of the month, so the shop sees a
        // new day and redraws the two slots stored as Pug. A value of 0 stores today, and the Pug
        // slots are kept.
        PlayerPrefs.SetInt("[Day]ShopReseting", DateTime.Now.AddDays(-daysSinceReset).Day);
        PlayerPrefs.SetString("[CatShop]Slots", "Pug,Pug");
        LoadShopGarden();
        Sim.OpenShop(OpenShopTo.Cats, null);
        RunSeconds(0.5f);
        Assert.Equal(drawn, CatShop.Instance.mSlots[0].sprite.name != "Pug" || CatShop.Instance.mSlots[1].sprite.name != "Pug");
    }

    [Fact] // purchase counts go to the detail panel and last for one opening of the shop; an opening runs its own callback
    public void PurchaseCountsLastOneOpening()
    {
        LoadShopGarden();
        Sim.OpenShop(OpenShopTo.Cats, null);
        // The price text comes from the product registered in BillingStore, and it is filled again
        // when the shop reopens.
        Assert.Equal("$0.99", MoreDiamonds.Instance.mPrices[0].text);
        Shop.InitDetail(ShopDetails.TypeItems.Cat, "Pug", 100, ShopDetails.Currency.Coin, new Sprite(), "Pug");
        Shop.AddPurchase("Pug");
        Shop.AddPurchase("Pug");
        Shop.InitDetail(ShopDetails.TypeItems.Cat, "Pug", 100, ShopDetails.Currency.Coin, new Sprite(), "Pug");
        // The two AddPurchase calls for Pug show as 2 only once InitDetail is called again.
        Assert.Equal("2", Shop.ShopConfig.UIPurchased.text);
        Shop.CloseShop();
        Sim.OpenShop(OpenShopTo.Cats, null);
        Assert.Equal(0, Shop.PurchasedValue("Pug"));
        Assert.Equal("$0.99", MoreDiamonds.Instance.mPrices[0].text);
        Shop.CloseShop();
        bool opened = false;
        // Calling OpenShop on the shop itself runs its callback before any frame is run.
        Shop.OpenShop(OpenShopTo.Cats, () => opened = true);
        Assert.True(opened);
    }
}
