using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The board of a gift round: it keeps the gifts still on the board and the gifts flying to their
/// counter.
/// </summary>
public class BoardGiftBehaviour : BoardBehaviours
{
    public List<BoardObject> listGift = new List<BoardObject>();
    public List<GameObject> giftCatchOutList = new List<GameObject>();

    public void setObjectInList(GameObject obj, int col, int row)
    {
        listCandies[col][row] = obj;
    }

    public void removeGiftFromList(BoardObject gift)
    {
        listGift.Remove(gift);
    }

    /// <summary>
    /// A flying gift is destroyed when it reaches its counter; the board waits for all of them.
    /// </summary>
    public override bool IsBoardStable()
    {
        giftCatchOutList.RemoveAll(gift => gift == null);
        return giftCatchOutList.Count == 0 && base.IsBoardStable();
    }
}
