using System.Collections.Generic;
using Billing;

/// <summary>
/// The app-store purchases: the localized price of every product, which products are offers, and the
/// purchase of an offer, whose items are granted once the store answers paid.
/// </summary>
public class IAPController : MonoSingleton<IAPController>
{
    public List<string> productIDs = new List<string>();
    public List<string> offerIDs = new List<string>();

    public Dictionary<string, string> localizedPriceWithID = new Dictionary<string, string>();

    private void Start()
    {
        // The store answers with the price, in the player's currency, of each product it sells.
        foreach (string productId in productIDs)
        {
            string price = BillingStore.GetLocalizedPrice(productId);
            if (price != null)
            {
                localizedPriceWithID[productId] = price;
            }
        }
    }

    public bool IsOfferID(string productId)
    {
        return offerIDs.Contains(productId);
    }

    /// <summary>
    /// Unpaid, the dialog's buttons come back so the player can try again or close it.
    /// </summary>
    public void PurchaseSpecialOffer(string productId, string offerName, List<string> items, DialogOffer dialog)
    {
        BillingStore.Purchase(productId, (paid) =>
        {
            if (paid)
            {
                AddSpecialOfferItems(items, dialog);
                Singleton<AnalyticManager>.Instance.SetBuyOfferEvents(PlayerData.Current.level, PlayerData.Current.diamond, PlayerData.Current.coin, offerName, PlayerData.Current.coin, PlayerData.Current.diamond);
            }
            else
            {
                dialog.BuyByCash.interactable = true;
                dialog.CloseButton.interactable = true;
            }
        });
    }

    /// <summary>
    /// Items are "TYPE,value1,value2" as DialogOffer shows them: value2 is the amount, value1 names a cat
    /// (granted as DialogFreeCatBehaviour grants one) or a cloth (keyed by its ShopType name). Boxes wait
    /// in rewardAcquired to be unboxed. Saves, then closes the dialog.
    /// </summary>
    public void AddSpecialOfferItems(List<string> items, DialogOffer dialog)
    {
        foreach (string item in items)
        {
            string[] parts = item.Split(',');
            switch (parts[0])
            {
                case "COIN":
                    PlayerData.Current.coin += int.Parse(parts[2]);
                    break;
                case "DIAMOND":
                    PlayerData.Current.diamond += int.Parse(parts[2]);
                    break;
                case "FISH":
                    PlayerData.Current.fish += int.Parse(parts[2]);
                    break;
                case "CAT":
                    PanelItemBehaviour.Instance.returnCatToPanel(parts[1], true, true);
                    break;
                case "CLOTHFACE":
                    AddCloth(ShopType.Face, parts[1]);
                    break;
                case "CLOTHHEAD":
                    AddCloth(ShopType.Head, parts[1]);
                    break;
                case "CLOTHWINGS":
                    AddCloth(ShopType.Wings, parts[1]);
                    break;
                case "CLOTHNECK":
                    AddCloth(ShopType.Neck, parts[1]);
                    break;
                case "BOXCOMMON":
                    PlayerData.Current.rewardAcquired.Add((int)Simulation.UnboxableDataBase.UnboxPackType.CommonBox);
                    break;
                case "BOXRARE":
                    PlayerData.Current.rewardAcquired.Add((int)Simulation.UnboxableDataBase.UnboxPackType.RareBox);
                    break;
                case "BOXLEGENDARY":
                    PlayerData.Current.rewardAcquired.Add((int)Simulation.UnboxableDataBase.UnboxPackType.LegendaryBox);
                    break;
                case "CATPAW":
                    PlayerData.Current.powerupbreak += int.Parse(parts[2]);
                    break;
                case "CATGALLOP":
                    PlayerData.Current.powerupclear += int.Parse(parts[2]);
                    break;
                case "CATANGEL":
                    PlayerData.Current.powerupdestroy += int.Parse(parts[2]);
                    break;
            }
        }
        PlayerData.Save();
        dialog.CloseAfterBuy();
    }

    private void AddCloth(ShopType type, string id)
    {
        string key = type.ToString();
        if (!PlayerData.Current.cloths.ContainsKey(key))
        {
            PlayerData.Current.cloths[key] = new Dictionary<string, int>();
        }
        int count;
        PlayerData.Current.cloths[key].TryGetValue(id, out count);
        PlayerData.Current.cloths[key][id] = count + 1;
    }
}
