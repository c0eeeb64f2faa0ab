/*
 * Holds one collect goal as a pair of an ID and a count.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class CollectPiece
{
    public int CollectID;
    public int CollectNum;
    public CollectPiece(int id, int num)
    {
        CollectID = id;
        CollectNum = num;
    }
}
