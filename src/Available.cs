/// <summary>
/// Availability of a cloth in the shop (ClothShopItem.available). The first commit reads none of its
/// members.
/// </summary>
public class Available
{
}
