/// <summary>
/// An offer held by GameConsts (TimeOffer, CachedOffer); null when none is held.
/// </summary>
public class DDNAOffer
{
}
