using System;
using Billing;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Shop;

public class DialogOfferTests : ShopTest
{
    // The offer dialog as its opener shows it, from its prefab, with an offer from engagement.
    static DialogOffer Show(string offer, bool moreTurns = false)
    {
        DialogOffer d = Dialog<DialogOffer>(GameConsts.DEFAULT_PREFAB_DIALOG_DDNA_OFFER);
        d.TimeText = Ui<Text>(d, "time");
        d.TitleText = Ui<Text>(d, "title");
        d.BonuxText = Ui<Text>(d, "bonus");
        d.Item1 = Ui<Image>(d, "item1");
        d.Item2 = Ui<Image>(d, "item2");
        Ui<Text>(d.Item1, "label");
        Ui<Text>(d.Item2, "label");
        d.BuyByCash = Btn(d, "cash");
        d.BuyByCoin = Btn(d, "coin");
        d.BuyByDiamond = Btn(d, "diamond");
        d.CloseButton = Btn(d, "close");
        d.Coin = new Sprite();
        d = AppManager.ShowDialog<DialogOffer>(GameConsts.DEFAULT_PREFAB_DIALOG_DDNA_OFFER);
        d.SetDialogData(new Offer { OfferString = offer }, true, moreTurns);
        return d;
    }

    [Fact] // a coin offer shows its parts; buying takes the coins, grants, thanks, and the garden's UI returns
    public void CoinOfferIsBoughtAndTheGardenComesBack()
    {
        LoadShopGarden();
        PlayerData.Current.coin = 1000;
        Sim.offerButton.GetComponent<OfferButtonBehaviour>().IsEngaging = true;
        DialogOffer d = Show("COIN/500_Spring_BUNDLE_2_x_0_2_COIN,a,300_DIAMOND,b,5");
        Assert.Equal("Spring", d.TitleText.text);
        Assert.Equal("X2", d.BonuxText.text);
        Assert.Same(d.Coin, d.Item1.sprite);
        Assert.Equal("5", d.Item2.GetComponentInChildren<Text>().text);
        Assert.Equal("500", d.BuyByCoin.GetComponentInChildren<Text>().text);
        Assert.False(d.BuyByCash.gameObject.activeSelf);
        Sim.UI.SetActive(false);

        d.OnTouchBuyButton();
        RunSeconds(0.5f);
        Assert.True(d == null);
        UnityEngine.Object.FindObjectOfType<DialogThankYou>().OnTouchCloseButton();
        RunSeconds(0.5f);
        Assert.True(Sim.UI.activeSelf);
        Assert.False(Sim.offerButton.GetComponent<OfferButtonBehaviour>().IsEngaging);
        Restart();
        Assert.Equal(800, PlayerData.Current.coin);
        Assert.Equal(5, PlayerData.Current.diamond);
    }

    [Theory] // a bad offer string (too few parts, a bad number, one item, a short item, an unknown product): the dialog goes, the UI comes back
    [InlineData("COIN/500_Spring")]
    [InlineData("COIN/500_Spring_BUNDLE_2_x_zz_2_COIN,a,1_FISH,b,1")]
    [InlineData("COIN/500_Spring_BUNDLE_2_x_0_1_COIN,a,1")]
    [InlineData("COIN/500_Spring_BUNDLE_2_x_0_2_COIN,a_FISH,b,1")]
    [InlineData("offer9_Spring_BUNDLE_2_x_0_2_COIN,a,1_FISH,b,1")]
    public void BadOfferClosesAndTheGardenComesBack(string offer)
    {
        LoadShopGarden();
        Sim.UI.SetActive(false);
        DialogOffer d = Show(offer);
        EngineHost.Run(1);
        Assert.True(d == null);
        Assert.True(Sim.UI.activeSelf);
        Assert.Empty(GameConsts.UsedLocalOffer);
    }

    // State_Game with the app, the store, the hidden shop and the dialogs, loaded as the game loads a scene.
    void LoadMatch()
    {
        EngineHost.RegisterScene(GameConsts.DEFAULT_SCENE_GAME_NAME, () =>
        {
            Scene();
            GameInstanceBehaviour game = Make<GameInstanceBehaviour>();
            game.GamePlayCamera = Make<Camera>("game");
            game.ShopCamera = Make<Camera>("shopCamera");
            game.resourceHUD = new GameObject("hud");
            game.black = Make<BlackOverlayBehaviour>();
            game.shop = Shop;
            Make<BoardBehaviours>();
        });
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(GameConsts.DEFAULT_SCENE_GAME_NAME);
        EngineHost.Run(2);
    }

    [Fact] // in a match, a bad more-turns offer goes and the more-turns popup comes back; too few coins opens the shop over the board
    public void OffersInAMatchStayInTheMatch()
    {
        LoadMatch();
        DialogOffer low = Show("COIN/500_Spring_BUNDLE_2_x_0_2_COIN,a,300_DIAMOND,b,5");
        low.OnTouchBuyButton();
        UnityEngine.Object.FindObjectOfType<DialogAlert>().OkButton.onClick.Invoke();
        RunSeconds(0.5f);
        Assert.True(Shop.IsShopOpening);
        Assert.False(GameInstanceBehaviour.Instance.GamePlayCamera.enabled);
        Shop.CloseShop();
        Assert.True(low.CloseButton.interactable);
        UnityEngine.Object.Destroy(low.gameObject);
        Dialog<Dialog>(GameConsts.DEFAULT_PREFAB_DIALOG_MORE_TURN);
        DialogOffer d = Show("COIN/500_Spring", true);
        EngineHost.Run(1);
        Assert.True(d == null);
        Assert.Equal(GameInstanceBehaviour.State.END, GameInstanceBehaviour.Instance.state);
        Assert.IsType<Dialog>(AppManager.mCurrentActiveDialog);
    }

    [Theory] // too few coins or diamonds: an alert whose OK opens the shop there; closing it gives the buttons back
    [InlineData("COIN", 5)]
    [InlineData("DIAMOND", 4)]
    public void LowBalanceAlertLeadsToTheShop(string currency, int label)
    {
        LoadShopGarden();
        PlayerData.Current.coin = PlayerData.Current.diamond = 100;
        DialogOffer d = Show(currency + "/500_Spring_BUNDLE_2_x_0_2_COIN,a,300_DIAMOND,b,5");
        d.OnTouchBuyButton();
        DialogAlert alert = UnityEngine.Object.FindObjectOfType<DialogAlert>();
        Assert.Contains(currency.ToLower(), alert.TitleText.text);
        Assert.False(d.CloseButton.interactable);
        alert.OkButton.onClick.Invoke();
        RunSeconds(1f);
        Assert.Equal(0f, Gap(label), 2);
        Shop.CloseShop();
        Assert.True(d.CloseButton.interactable);
        Assert.Equal(200, PlayerData.Current.coin + PlayerData.Current.diamond);
    }

    [Theory] // cash: the store's price; an id that is no offer is not available; unpaid gives the buttons back; paid grants
    [InlineData(true, false)]
    [InlineData(true, true)]
    [InlineData(false, false)]
    public void CashOfferGoesThroughTheStore(bool isOffer, bool paid)
    {
        LoadShopGarden();
        BillingStore.TestPaysNextPurchase = paid;
        DialogOffer d = Show((isOffer ? "offer1" : "diamonds1") + "_Big_BUNDLE_3_x_0_2_FISH,b,30_CAT,Pug,1");
        Assert.Equal(isOffer ? "$4.99" : "$0.99", d.BuyByCash.GetComponentInChildren<Text>().text);
        d.OnTouchBuyButton();
        RunSeconds(0.5f);
        Assert.Equal(paid ? 30 : 0, PlayerData.Current.fish);
        Assert.Equal(paid, PlayerData.Current.catsInPanel.Contains("Pug"));
        Assert.Equal(isOffer && !paid, d != null && d.BuyByCash.interactable);
        Assert.Equal(paid, UnityEngine.Object.FindObjectOfType<DialogThankYou>() != null);
        if (!isOffer)
        {
            Assert.Equal("This offer is not available now.", UnityEngine.Object.FindObjectOfType<DialogAlert>().MessageText.text);
        }
    }

    [Theory] // from engagement a timed offer's end is saved; a one-time offer is saved as used and read back at start
    [InlineData(0)]
    [InlineData(3)]
    public void OfferFromEngagementIsSaved(int hours)
    {
        LoadShopGarden();
        string offer = "COIN/500_Spring_BUNDLE_2_x_" + hours + "_2_COIN,a,300_DIAMOND,b,5";
        DialogOffer d = Show(offer);
        EngineHost.Run(1);
        Assert.Equal(hours > 0, d.TimeText.gameObject.activeSelf);
        if (hours > 0)
        {
            DateTime end = DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("TimedOfferEndDate")));
            Assert.InRange((end - DateTime.UtcNow).TotalMinutes, 179, 180);
            Assert.StartsWith("02:59:", d.TimeText.text);
        }
        Restart();
        Make<AppManager>();
        Assert.Equal(hours == 0, GameConsts.UsedLocalOffer.Contains(offer));
    }
}
