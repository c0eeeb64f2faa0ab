/*
 * Orders cloth shop items for sorting: owned before unowned, then featured before unfeatured, then
 * lower unlock level first, then lower rate first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClothShopItemBasedComparer : IComparer<ClothShopItem>
{
    public int Compare(ClothShopItem a, ClothShopItem b)
    {
        if (a.IsOwned && !b.IsOwned)
        {
            return -1;
        }
        else if (b.IsOwned && !a.IsOwned)
        {
            return 1;
        }
        else if (a.Featured && !b.Featured)
        {
            return -1;
        }
        else if (b.Featured && !a.Featured)
        {
            return 1;
        }
        else if (a.mUnlockLevel < b.mUnlockLevel)
        {
            return -1;
        }
        else if (a.mUnlockLevel > b.mUnlockLevel)
        {
            return 1;
        }
        else if (a.mRate < b.mRate)
        {
            return -1;
        }
        else if (a.mRate > b.mRate)
        {
            return 1;
        }
        // Items equal on all four keys compare as equal.
        return 0;


    }
}
