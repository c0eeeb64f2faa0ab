/*
 * Gift cell placeholder that stores its position and always counts as normal.
 */
using UnityEngine;

public class GiftPartBehaviour : BoardObject
{
	public void Init(int col, int row)
	{
		mCol = col;
		mRow = row;
	}

	public override bool IsInNormalState()
	{
		return true;
	}
}
