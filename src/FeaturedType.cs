/// <summary>
/// How a cloth is featured in the shop. NONE is 0, so an unset item is not featured.
/// </summary>
public enum FeaturedType
{
    NONE = 0
}
