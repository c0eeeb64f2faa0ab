/*
 * Each Set...Event method builds one line from the "[Analytics]" prefix, the event name and its
 * arguments as name=value pairs, then passes it to Debug.Log. The methods share no state and can
 * be called in any order.
 */
using UnityEngine;

/// <summary>
/// Analytics events. The analytics service is not part of the game's code: each event is logged
/// with its values.
/// </summary>
public class AnalyticManager : Singleton<AnalyticManager>
{
    public void SetAddFriendEvent(int level, int friendLevel, string source)
    {
        // String concatenation turns a null source into nothing after source=, so a missing source
        // still logs and does not throw.
        Debug.Log("[Analytics] AddFriend level=" + level + " friendLevel=" + friendLevel + " source=" + source);
    }

    public void SetVisitHouseEvent(int level, int friendLevel, string source)
    {
        Debug.Log("[Analytics] VisitHouse level=" + level + " friendLevel=" + friendLevel + " source=" + source);
    }

    public void SetDiamondUseEvent(int amount, int balance, string category, string subCategory, string item)
    {
        Debug.Log("[Analytics] DiamondUse amount=" + amount + " balance=" + balance + " category=" + category + " subCategory=" + subCategory + " item=" + item);
    }

    public void SetECardEvent(int ecardIndex)
    {
        Debug.Log("[Analytics] ECard index=" + ecardIndex);
    }

    public void SetBuyOfferEvents(int level, int diamond, int coin, string offerName, int coinAfter, int diamondAfter)
    {
        Debug.Log("[Analytics] BuyOffer level=" + level + " diamond=" + diamond + " coin=" + coin + " offer=" + offerName + " coinAfter=" + coinAfter + " diamondAfter=" + diamondAfter);
    }
}
