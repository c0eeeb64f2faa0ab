using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop's detail panel: shows the one item ShopManager.InitDetail gives it, with its icon, name,
/// price in its currency, the price before a sale and how often it was bought while the shop is open.
/// </summary>
public class ShopDetails : MonoBehaviour
{
    public enum TypeItems
    {
        Cat,
        Cloth,
        Toy,
        Coin,
        Diamond,
        PowerUp
    }

    public enum Currency
    {
        Coin,
        Diamond
    }

    public Image UIIcon;
    public Transform UIIconHolder;
    public Text UIName;
    public Text UIPrice;
    public Image UICurrency;
    public GameObject UISale;
    public Text UIOriginPrice;
    public Text UIDescription;
    public Text UIPurchased;

    public Sprite SpriteCoin;
    public Sprite SpriteDiamond;

    private GameObject mIconObject;

    public void Init(int purchased, TypeItems typeItems, string idItem, int sellPrice, Currency currency, Sprite iconItems, string nameItems, bool isSale, int originPrice, string description)
    {
        Show(purchased, sellPrice, currency, nameItems, isSale, originPrice);
        UIIcon.gameObject.SetActive(true);
        UIIcon.sprite = iconItems;
        UIDescription.text = description;
    }

    /// <summary>
    /// Items drawn by a prefab (clothes, toys) show a copy of it in place of the icon image.
    /// </summary>
    public void Init(int purchased, TypeItems typeItems, string idItem, int sellPrice, Currency currency, GameObject iconItems, string nameItems, bool isSale, int originPrice)
    {
        Show(purchased, sellPrice, currency, nameItems, isSale, originPrice);
        UIIcon.gameObject.SetActive(false);
        mIconObject = Instantiate(iconItems, UIIconHolder);
        UIDescription.text = string.Empty;
    }

    private void Show(int purchased, int sellPrice, Currency currency, string nameItems, bool isSale, int originPrice)
    {
        if (mIconObject != null)
        {
            Destroy(mIconObject);
            mIconObject = null;
        }
        gameObject.SetActive(true);
        UIName.text = nameItems;
        UIPrice.text = sellPrice.ToString();
        UICurrency.sprite = currency == Currency.Coin ? SpriteCoin : SpriteDiamond;
        UISale.SetActive(isSale);
        UIOriginPrice.text = originPrice.ToString();
        UIPurchased.text = purchased.ToString();
    }
}
