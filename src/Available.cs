/// <summary>
/// Availability of a cloth in the shop (ClothShopItem.available). The game reads none of its
/// members.
/// </summary>
public class Available
{
}
