using System.Collections.Generic;
using Xunit;

namespace Shop;

public class ClothSortTests : GameTest
{
    static ClothShopItem Item(string id, int level, ShopItemRare rate, bool featured = false)
    {
        return new ClothShopItem { mID = id, mType = "Head", mUnlockLevel = level, mRate = rate, Featured = featured };
    }

    [Fact] // owned (a count above 0) first, then featured, then lower unlock level, then lower rarity
    public void ClothesSortByTheFourKeys()
    {
        PlayerData.Current.cloths["Head"]["owned"] = 1; // a new player has a list for each shop type
        PlayerData.Current.cloths["Head"]["sold"] = 0;
        List<ClothShopItem> items = new List<ClothShopItem>
        {
            Item("sold", 2, ShopItemRare.COMMON), Item("rare", 1, ShopItemRare.RARE), Item("common", 1, ShopItemRare.COMMON),
            Item("level0", 0, ShopItemRare.LEGENDARY), Item("featured", 5, ShopItemRare.LEGENDARY, true), Item("owned", 9, ShopItemRare.LEGENDARY)
        };
        items.Sort(new ClothShopItemBasedComparer());
        Assert.Equal(new[] { "owned", "featured", "level0", "common", "rare", "sold" }, items.ConvertAll(i => i.mID));
    }
}
