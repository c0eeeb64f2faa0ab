using System;

/// <summary>
/// One offer: its offer string (see DialogOffer.DeSerializeOffer) and, for a timed offer, when it ends.
/// </summary>
public class Offer
{
    public string OfferString;
    public DateTime EndDate;
}
