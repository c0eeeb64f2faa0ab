/*
 * Tests the match-3 power-up section of the shop. LoadMatch3 registers and loads a game scene that
 * wires the board, the HUD, the two cameras and a PowerUpShop inside the shared shop, then opens
 * the shop at the Cat Angel section. The prices are set so that 20 diamonds buy the small bundle
 * but not the big one. That one split drives the purchase path, the too-few-diamonds prompt and,
 * with the board's cameras and touch, the close path.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Shop;

public class PowerUpShopTests : ShopTest
{
    /// <summary>
    /// Both fields are assigned inside the scene-building callback, so they are set only after
    /// LoadMatch3 has loaded the scene.
    /// </summary>
    GameInstanceBehaviour Game;
    PowerUpShop PowerUps;

    // The match-3 scene with its shop: the board, the power-ups, the HUD and the shop's Cat Angel bundles.
    void LoadMatch3()
    {
        EngineHost.RegisterScene("State_Game", () =>
        {
            Scene();
            Game = Make<GameInstanceBehaviour>();
            Game.GamePlayCamera = Make<Camera>("game");
            Game.ShopCamera = Make<Camera>("shopCamera");
            Game.ShopCamera.enabled = false;
            Game.black = Make<BlackOverlayBehaviour>();
            Game.resourceHUD = new GameObject("resources");
            Game.resourceHUD.SetActive(false);
            Game.txtCoin = Make<Text>();
            Game.txtDiamond = Make<Text>();
            // A FlyAndFade prefab in the pool's fade list is what the purchase test later finds in
            // the scene as the flying reward.
            GameObject fly = EngineHost.NewPrefab("fly");
            Set(fly.AddComponent<FlyAndFade>(), "render", fly.AddComponent<SpriteRenderer>());
            Make<GlobalObjectPool>().fadePrefabs = new[] { fly };
            Game.shop = Shop;
            Make<PowerUpManager>().listPowerUp = new PowerUpBehaviour[0];
            Make<BoardBehaviours>();
            PowerUps = Ui<PowerUpShop>(Shop.UIContents, "angel");
            // Reflection gives every public Text or Image field of PowerUpShop a child named after
            // that field, so the label and value assertions have real components to read.
            foreach (var f in typeof(PowerUpShop).GetFields())
            {
                if (f.FieldType == typeof(Text) || f.FieldType == typeof(Image))
                {
                    f.SetValue(PowerUps, Child(PowerUps, f.Name).AddComponent(f.FieldType));
                }
            }
            // Worked numbers: the small bundle costs 10 and adds 3, so 20 diamonds leave 10
            // diamonds and 3 power-ups. The big bundle costs 50, which 20 cannot cover.
            PowerUps.OriginPrice_Normal = 10;
            PowerUps.ValueToAdd_SaleNormal = 3;
            PowerUps.OriginPrice_B = 50;
        });
        SceneManager.LoadSceneAsync("State_Game");
        // Two frames let the scene load and its objects start before the shop is opened.
        EngineHost.Run(2);
        Game.OpenShop(OpenShopTo.Match3Angle, null);
    }

    [Fact] // diamonds buy a bundle of the shop's power-up: counted, shown flying, saved
    public void DiamondsBuyPowerUps()
    {
        PlayerData.Current.diamond = 20;
        LoadMatch3();
        Assert.Equal("Cat Angel", PowerUps.UILableShop.text);
        Assert.Equal("x3", PowerUps.UIValue_Normal.text);
        PowerUps.DoBuySmaller();
        Assert.Equal("10", Game.txtDiamond.text);
        Assert.NotNull(Object.FindObjectOfType<FlyAndFade>());
        RunSeconds(4f);
        // Four seconds pass before the shop's own diamond text is checked.
        Assert.Equal("10", Shop.UITextDiamonds.text); // the open shop counts down too
        // The counts are asserted after a restart, in line with the test's claim that they are
        // saved.
        Restart();
        Assert.Equal(10, PlayerData.Current.diamond);
        Assert.Equal(3, PlayerData.Current.powerupdestroy);
    }

    [Fact] // too few diamonds: the shop's prompt; yes jumps to the diamonds and the shop is on top again
    public void TooFewDiamondsPromptsAndJumpsToDiamonds()
    {
        PlayerData.Current.diamond = 20;
        LoadMatch3();
        PowerUps.DoBuyBigger();
        Assert.True(Shop.UIFadeSystems.gameObject.activeSelf);
        Object.FindObjectOfType<DialogYesNo>().OkButton.onClick.Invoke();
        RunSeconds(1f);
        // Match3Diamonds maps to label 1 in the section theory, so the prompt's yes lands on that
        // same section.
        Assert.Equal(0f, Gap(1), 2);
        Assert.False(Shop.UIFadeSystems.gameObject.activeSelf);
        Assert.Same(Shop, AppManager.mCurrentActiveDialog);
        // Jumping to the diamonds spends nothing, so the 20 diamonds remain.
        Assert.Equal(20, PlayerData.Current.diamond);
    }

    [Fact] // the match-3 shop opens over the board; its coin button jumps; closing gives the board back
    public void Match3ShopGivesTheBoardBackOnClose()
    {
        LoadMatch3();
        Assert.False(Game.GamePlayCamera.enabled);
        Assert.True(Game.resourceHUD.activeSelf);
        Assert.False(BoardBehaviours.Instance.isTouchEnable);
        RunSeconds(1f);
        Shop.UIBuyCoins.onClick.Invoke();
        RunSeconds(1f);
        // Label 2 is the Match3Coin section in the section theory.
        Assert.Equal(0f, Gap(2), 2);
        Shop.UICloseShop.onClick.Invoke();
        Assert.True(Game.GamePlayCamera.enabled);
        Assert.False(Game.ShopCamera.enabled);
        Assert.False(Game.resourceHUD.activeSelf);
        Assert.False(Game.black.gameObject.activeSelf);
        Assert.True(BoardBehaviours.Instance.isTouchEnable);
    }
}
