/*
 * Runs a shop panel for one power-up type. On enable it fills the title and description from
 * localized strings and shows the quantity and diamond price of three packs. Each buy button
 * checks the diamond balance against that pack's OriginPrice value and, when short, warns and
 * points to the diamond shop. Otherwise it takes the diamonds, adds the pack's quantity to the
 * matching power-up count, logs the spend, refreshes the UI and saves the player data.
 */
using DG.Tweening;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class PowerUpShop : MonoBehaviour {
    

    [Header("Config")]
    public Text UILableShop;
    public Text UIDescription;
    [Space]
    public TypeOfPowerUps PowerUps;

    [Header("Normal")]
    public Text UIPrice_Normal;
    public Image UIIconSale_Normal;
    [Range(0f, 100f)]
    public float SalePriceNormal;
    public float OriginPrice_Normal;
    public Text UIValue_Normal;

    [Header("Sale_A")]
    public Text UIPrice_Sale_A;
    public Image UIIconSale_A;
    [Range(0f, 100f)]
    public float SalePriceSale_A;
    public float OriginPrice_A;
    public Text UIValue_Sale_A;
    public Text UILabelSalePercent_A;

    [Header("Sale_B")]
    public Text UIPRice_Sale_B;
    public Image UIIconSale_B;
    [Range(0f, 100f)]
    public float SalePriceSale_B;
    public float OriginPrice_B;
    public Text UIValue_Sale_B;
    public Text UILabelSalePercent_B;
    public int ValueToAdd_SaleNormal = 1;
    public int ValueToAdd_SaleA = 1;
    public int ValueToAdd_SaleB = 1;

    void OnEnable()
    {
        // text
        switch (PowerUps)
        {
            case TypeOfPowerUps.CatAngle:
                UILableShop.text = Singleton<GameText>.Instance.FixText(LanguageManager.Instance.GetTextValue("SHOP_POWER_UP_TITLE").Split('|')[0]);
                UIDescription.text = Singleton<GameText>.Instance.FixText(LanguageManager.Instance.GetTextValue("SHOP_POWER_UP_DESC_1").Split('|')[0]);
                break;
            case TypeOfPowerUps.CatGallob:
                UILableShop.text = Singleton<GameText>.Instance.FixText(LanguageManager.Instance.GetTextValue("SHOP_POWER_UP_TITLE").Split('|')[2]);
                UIDescription.text = Singleton<GameText>.Instance.FixText(LanguageManager.Instance.GetTextValue("SHOP_POWER_UP_DESC_1").Split('|')[2]);
                break;
            case TypeOfPowerUps.CatPaw:
                UILableShop.text = Singleton<GameText>.Instance.FixText(LanguageManager.Instance.GetTextValue("SHOP_POWER_UP_TITLE").Split('|')[1]);
                UIDescription.text = Singleton<GameText>.Instance.FixText(LanguageManager.Instance.GetTextValue("SHOP_POWER_UP_DESC_1").Split('|')[1]);
                break;
        }

        UIValue_Normal.text = string.Format("x{0}", ValueToAdd_SaleNormal);
        UIValue_Sale_A.text = string.Format("x{0}", ValueToAdd_SaleA);
        UIValue_Sale_B.text = string.Format("x{0}", ValueToAdd_SaleB);


        UILabelSalePercent_A.text = Singleton<GameText>.Instance.FixText(LanguageManager.Instance.GetTextValue("SHOP_POWER_UP_DESC_2"));
        UILabelSalePercent_B.text = Singleton<GameText>.Instance.FixText(LanguageManager.Instance.GetTextValue("SHOP_POWER_UP_DESC_3"));
        // Price

        UIPrice_Sale_A.text = OriginPrice_A.ToString();
        UIPRice_Sale_B.text = OriginPrice_B.ToString();
        // The price labels show the OriginPrice fields, the same values the buy methods charge.
        UIPrice_Normal.text = OriginPrice_Normal.ToString();
    }

    /// <summary>
    /// Buys the normal pack; DoBuyMedium and DoBuyBigger do the same for packs A and B.
    /// </summary>
    public void DoBuySmaller()
    {
        Singleton<SoundController>.Instance.playButtonSound();
        // The balance is compared with the float price, but the charge is cast to int, so a price
        // of 12.7 is checked as 12.7 and charged as 12.
        if (PlayerData.Current.diamond < OriginPrice_Normal)
        {
            ShopManager.Instance.WarnNotEnoughDiamond("top", OpenShopTo.Match3Diamonds);
        }
        else
        {
            OnBuySuccess((int)OriginPrice_Normal, ValueToAdd_SaleNormal, UIIconSale_Normal);
        }
    }

    public void DoBuyMedium()
    {
        Singleton<SoundController>.Instance.playButtonSound();
        if (PlayerData.Current.diamond < OriginPrice_A)
        {
            ShopManager.Instance.WarnNotEnoughDiamond("top", OpenShopTo.Match3Diamonds);
        }
        else
        {
            OnBuySuccess((int)OriginPrice_A, ValueToAdd_SaleA, UIIconSale_A);
        }
    }

    public void DoBuyBigger()
    {
        Singleton<SoundController>.Instance.playButtonSound();
        if (PlayerData.Current.diamond < OriginPrice_B)
        {
            ShopManager.Instance.WarnNotEnoughDiamond("top", OpenShopTo.Match3Diamonds);
        }
        else
        {
            OnBuySuccess((int)OriginPrice_B, ValueToAdd_SaleB, UIIconSale_B);
        }
    }

    private void OnBuySuccess(int price, int valueAdd, Image icon)
    {
            // Diamonds are taken before the analytics call, so the event logs the balance after
            // the purchase.
            PlayerData.Current.diamond -= price;

            switch (PowerUps)
            {
                // CatAngle adds to powerupdestroy, CatPaw to powerupbreak and CatGallob to
                // powerupclear.
                case TypeOfPowerUps.CatAngle:
                    Singleton<AnalyticManager>.Instance.SetDiamondUseEvent(price, PlayerData.Current.diamond, "POWER_UPS", "NONE", "CAT_ANGEL");
                    PlayerData.Current.powerupdestroy += valueAdd;
                    break;
                case TypeOfPowerUps.CatPaw:
                    Singleton<AnalyticManager>.Instance.SetDiamondUseEvent(price, PlayerData.Current.diamond, "POWER_UPS", "NONE", "CAT_PAW");
                    PlayerData.Current.powerupbreak += valueAdd;
                    break;
                case TypeOfPowerUps.CatGallob:
                    Singleton<AnalyticManager>.Instance.SetDiamondUseEvent(price, PlayerData.Current.diamond, "POWER_UPS", "NONE", "CAT_GALLOP");
                    PlayerData.Current.powerupclear += valueAdd;
                    break;
            }

            // The pack icon flies up and fades from its own position, and then the counts and
            // diamond display refresh.
            MonoSingleton<GameInstanceBehaviour>.Instance.DoItemFadeFly(icon.transform.position, icon.sprite, Vector3.one * 1.5f, icon.transform.localEulerAngles, 1.5f, FlyAndFade.Direction.Up, 2);
            MonoSingleton<GameInstanceBehaviour>.Instance.UpdateQuality();
            MonoSingleton<GameInstanceBehaviour>.Instance.UpdateCoinAndDiamond(true);

            // Saving last writes the spent diamonds and the added power-ups together.
            PlayerData.Save();
    }

}
