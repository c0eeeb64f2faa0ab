/*
 * LoadShopGarden seeds billing products and loads the garden scene, whose builder calls Scene.
 * Scene adds the app, the IAP controller, the hidden shop from BuildShop, and the dialog and cat
 * prefabs that the shop opens. Tests then read the Shop and IAP fields assigned during that build.
 * Gap turns a section jump into one number per label. The match-3 tests call Scene inside their
 * own scene builder, so both scenes share one shop layout.
 */
using System;
using Billing;
using UnityEngine;
using UnityEngine.UI;

namespace Shop;

/// <summary>
/// Base of the shop tests: the garden (GardenTest) with the app's services, the HUD's shop buttons and
/// the shop dialog hidden in the scene, and the dialog prefabs the shop and offers open.
/// </summary>
public abstract class ShopTest : GardenTest
{
    protected ShopManager Shop;
    protected IAPController IAP;
    /// <summary>
    /// Tab buttons are compared to these exact instances with Assert.Same, so only reference
    /// identity matters, not the sprites' content.
    /// </summary>
    protected readonly Sprite On = new Sprite(), Off = new Sprite();

    protected void LoadShopGarden()
    {
        // Billing is reset and seeded before the scene loads, so the IAP controller and
        // MoreDiamonds find diamonds1 at $0.99 and offer1 at $4.99.
        BillingStore.Reset();
        BillingStore.AddProduct("diamonds1", "$0.99");
        BillingStore.AddProduct("offer1", "$4.99");
        LoadGarden("State_Simulation", () =>
        {
            Scene();
            Sim.MainCamera = Make<Camera>("main");
            Sim.ShopCamera = Make<Camera>("shopCamera");
            // The shop camera starts off. Opening the shop is asserted to switch it on, and
            // closing the shop to switch it back off.
            Sim.ShopCamera.enabled = false;
            Sim.offerButton = Make<OfferButtonBehaviour>().gameObject;
            Make<UI_SimulationDelegate>();
            // The garden holds the same ShopManager that Scene built, so tests reach it through
            // Shop.
            Sim.shop = Shop;
        });
    }

    // What both scenes hold: the app, the store, the hidden shop and the dialog prefabs.
    protected void Scene()
    {
        Make<AppManager>();
        IAP = Make<IAPController>();
        IAP.productIDs.AddRange(new[] { "diamonds1", "offer1" });
        // Both products are listed, and offer1 is also registered as an offer.
        IAP.offerIDs.Add("offer1");
        Shop = BuildShop();
        Dialog<DialogAlert>(GameConsts.DEFAULT_PREFAB_DIALOG_ALERT);
        DialogYesNo yesNo = Dialog<DialogYesNo>(GameConsts.DEFAULT_PREFAB_DIALOG_YES_NO);
        yesNo.NoButton = Btn(yesNo, "no");
        Dialog<DialogThankYou>(GameConsts.DEFAULT_PREFAB_DIALOG_THANK_YOU);
        // There is one prefab per MeowSkin name, each carrying a sprite with that name, so CatShop
        // slots can be identified by sprite.name.
        foreach (string cat in Enum.GetNames(typeof(MeowSkin)))
        {
            GameObject prefab = EngineHost.NewPrefab(cat);
            prefab.AddComponent<Image>().sprite = new Sprite { name = cat };
            EngineHost.RegisterResource(GameConsts.DEFAULT_MEOW_UI_PREFAB_PATH + cat, prefab);
        }
    }

    protected static T Dialog<T>(string path) where T : Dialog
    {
        GameObject prefab = EngineHost.NewPrefab(path);
        prefab.AddComponent<Canvas>();
        T dialog = prefab.AddComponent<T>();
        // Alert dialogs get their title, message, OK and close parts here. Scene adds the No
        // button to the yes/no dialog afterwards.
        if (dialog is DialogAlert alert)
        {
            alert.TitleText = Ui<Text>(alert, "title");
            alert.MessageText = Ui<Text>(alert, "message");
            alert.OkButton = Btn(alert, "ok");
            alert.CloseButton = Btn(alert, "close");
        }
        EngineHost.RegisterResource(path, prefab);
        return dialog;
    }

    protected static T Ui<T>(Component parent, string name) where T : Component
    {
        return Child(parent, name).AddComponent<T>();
    }

    // A button with a label, its image the graphic the shop swaps for the active tab.
    protected static Button Btn(Component parent, string name)
    {
        Button button = Ui<Button>(parent, name);
        // The button's image is set explicitly because the tab assertions read
        // button.image.sprite.
        button.image = button.gameObject.AddComponent<Image>();
        Ui<Text>(button, "label");
        return button;
    }

    // The shop dialog as the scene holds it, hidden: six sections 300 apart under the lock point.
    ShopManager BuildShop()
    {
        GameObject root = new GameObject("Shop");
        // The root starts inactive, so the shop's components do not wake until the shop is shown.
        root.SetActive(false);
        ShopManager s = root.AddComponent<ShopManager>();
        s.UIContents = Ui<RectTransform>(s, "contents");
        s.UILockPosition = Ui<RectTransform>(s, "lock");
        s.UILockPosition.position = new Vector3(0, 500, 0);
        s.LabelLockPosition = new RectTransform[6];
        for (int i = 0; i < 6; i++)
        {
            s.LabelLockPosition[i] = Ui<RectTransform>(s.UIContents, "label" + i);
            // Label i sits at local y -300 × i: label 0 at 0 and label 3 at -900. Reaching label 3
            // therefore needs the contents 900 higher than reaching label 0.
            s.LabelLockPosition[i].localPosition = new Vector3(0, -300 * i, 0);
        }
        s.UIFeatureScroll = Ui<ScrollRect>(s, "scroll");
        s.UITabFeature = Btn(s, "featured");
        s.UITabToys = Btn(s, "toys");
        s.UITabMerch = Btn(s, "merch");
        s.UICloseShop = Btn(s, "close");
        s.UIBuyCoins = Btn(s, "buyCoins");
        s.UIBuyDiamonds = Btn(s, "buyDiamonds");
        s.UIFeatureContents = Ui<Image>(s, "featuredContents");
        s.UIToysContents = Ui<Image>(s, "toysContents");
        s.UIMerchContents = Ui<Image>(s, "merchContents");
        // All three tab contents share one 1000 by 3000 size.
        s.UIFeatureContents.rectTransform.sizeDelta = s.UIToysContents.rectTransform.sizeDelta = s.UIMerchContents.rectTransform.sizeDelta = new Vector2(1000, 3000);
        s.UITextCoins = Ui<Text>(s, "coins");
        s.UITextDiamonds = Ui<Text>(s, "diamonds");
        s.UIFadeSystems = Ui<Image>(s, "fade");
        s.SpriteOnActive = On;
        s.SpriteOnDeactive = Off;
        s.IsUseWipe = true;
        // These private arrays are set by name with one text each, and the tests read the first
        // countdown text.
        Set(s, "timeCoutDown", new[] { Ui<Text>(s, "countdown") });
        Set(s, "refreshIn", new[] { Ui<Text>(s, "refresh") });
        ShopDetails d = s.ShopConfig = Ui<ShopDetails>(s, "details");
        d.UIIcon = Ui<Image>(d, "icon");
        d.UICurrency = Ui<Image>(d, "currency");
        d.UIIconHolder = Child(d, "holder").transform;
        d.UISale = Child(d, "sale");
        d.UIName = Ui<Text>(d, "name");
        d.UIPrice = Ui<Text>(d, "price");
        d.UIOriginPrice = Ui<Text>(d, "origin");
        d.UIDescription = Ui<Text>(d, "description");
        d.UIPurchased = Ui<Text>(d, "purchased");
        // There are two cat slots and two sale items, and the daily-draw test reads both slots.
        Ui<CatShop>(s.UIContents, "cats").mSlots = new[] { Ui<Image>(s, "slot0"), Ui<Image>(s, "slot1") };
        Ui<SaleOFFShop>(s.UIContents, "sale").mSales = new[] { Child(s, "sale0"), Child(s, "sale1") };
        MoreDiamonds more = Ui<MoreDiamonds>(s.UIContents, "diamonds");
        more.mProductIDs = new[] { "diamonds1" };
        // The tests expect this first price text to show the price registered for diamonds1.
        more.mPrices = new[] { Ui<Text>(more, "price") };
        return s;
    }

    protected float Gap(int label)
    {
        // This is the world-space y difference between the label and the lock point. Zero means
        // the section is aligned, and the tests compare it to two decimals.
        return Shop.LabelLockPosition[label].position.y - Shop.UILockPosition.position.y;
    }
}
