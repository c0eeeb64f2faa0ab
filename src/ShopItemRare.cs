/// <summary>
/// Rarity of a cloth in the shop. COMMON is 0 and the rarer ones count up, so the shop's sort puts
/// lower rarities first.
/// </summary>
public enum ShopItemRare
{
    COMMON = 0,
    RARE = 1,
    LEGENDARY = 2
}
