/*
 * Widens the two-by-two gift to a three-by-three block. Parts fill the two cells to the right of
 * the gift and up to two rows above it, and the row checks, hole-space search and deferred part
 * spawning all cover three columns and three rows. On collection it flies to gift3Transform.
 */
using System.Collections.Generic;
using UnityEngine;

public class Gift33Behaviour : Gift22Behaviour
{
	/// <summary>
	/// Offsets the fake by one tile plus 0.2 on each axis, toward the centre of the three-by-three
	/// block.
	/// </summary>
	protected override void setGiftFakePosition(Transform fake)
	{
		Vector3 localPosition = Vector3.zero;

		localPosition.x += BoardInstance.boardTileW + 0.2f;
		localPosition.y += BoardInstance.boardTileH + 0.2f;
		fake.localPosition = localPosition;
	}

	/// <summary>
	/// NumOfLinePartToSpawn counts the missing upper rows: 2 after the gift's own row is built, 1
	/// once row-1 fits, and 0 once row-2 fits too.
	/// </summary>
	protected override void createGiftParts(int col, int row)
	{
		giftParts = new List<GiftPartBehaviour>();
		createPart(col + 1, row);
		createPart(col + 2, row);
		NumOfLinePartToSpawn = 2;
		if (row > 0 && BoardInstance.IsBoardTileNormalAtColRow(col, row - 1) && BoardInstance.IsBoardTileNormalAtColRow(col + 1, row - 1) && BoardInstance.IsBoardTileNormalAtColRow(col + 2, row - 1))
		{
			createPart(col, row - 1);
			createPart(col + 1, row - 1);
			createPart(col + 2, row - 1);
			NumOfLinePartToSpawn = 1;
			if (row > 1 && BoardInstance.IsBoardTileNormalAtColRow(col, row - 2) && BoardInstance.IsBoardTileNormalAtColRow(col + 1, row - 2) && BoardInstance.IsBoardTileNormalAtColRow(col + 2, row - 2))
			{
				createPart(col, row - 2);
				createPart(col + 1, row - 2);
				createPart(col + 2, row - 2);
				NumOfLinePartToSpawn = 0;
			}
		}
	}

	protected override void clearMain()
	{
		BoardInstance.collectReward(mID);
		BoardInstance.setObjectInList(null, mCol, mRow);
		BoardInstance.removeGiftFromList(this);
		MonoSingleton<GameInstanceBehaviour>.Instance.switchToRunState();
		catchOut(MonoSingleton<GameInstanceBehaviour>.Instance.gift3Transform.position);
	}

	/// <summary>
	/// Does the same steps as downMain and downParts, then fills deferred rows. Example: a gift
	/// created at row 0 with 2 rows pending adds row 0 when it moves to row 1, leaving 1 pending. A
	/// later move to row 2 takes the NumOfLinePartToSpawn == 1 branch and adds row 0 (row-2).
	/// </summary>
	protected override void down(int col, int row, Vector3 downposition)
	{
		int deltaCol = col - mCol;
		int deltaRow = row - mRow;
		BoardInstance.updateObjectInList(mCol, mRow, col, row);
		mCol = col;
		mRow = row;
		mDestinationPosition = downposition;
		switchState(State.MOVEDOWN);
		downParts(deltaCol, deltaRow);
		if (NumOfLinePartToSpawn == 0)
		{
			return;
		}
		if (NumOfLinePartToSpawn == 1)
		{
			if (BoardInstance.IsBoardTileNormalAtColRow(col, row - 2) && BoardInstance.IsBoardTileNormalAtColRow(col + 1, row - 2) && BoardInstance.IsBoardTileNormalAtColRow(col + 2, row - 2))
			{
				createPart(col, row - 2);
				createPart(col + 1, row - 2);
				createPart(col + 2, row - 2);
				NumOfLinePartToSpawn = 0;
			}
		}
		else if (NumOfLinePartToSpawn == 2 && BoardInstance.IsBoardTileNormalAtColRow(col, row - 1) && BoardInstance.IsBoardTileNormalAtColRow(col + 1, row - 1) && BoardInstance.IsBoardTileNormalAtColRow(col + 2, row - 1))
		{
			createPart(col, row - 1);
			createPart(col + 1, row - 1);
			createPart(col + 2, row - 1);
			NumOfLinePartToSpawn = 1;
			// Row-2 is also filled in the same move only when the gift dropped more than one row.
			if (deltaRow > 1 && BoardInstance.IsBoardTileNormalAtColRow(col, row - 2) && BoardInstance.IsBoardTileNormalAtColRow(col + 1, row - 2) && BoardInstance.IsBoardTileNormalAtColRow(col + 2, row - 2))
			{
				createPart(col, row - 2);
				createPart(col + 1, row - 2);
				createPart(col + 2, row - 2);
				NumOfLinePartToSpawn = 0;
			}
		}
	}

	protected override void Init(int id, int col, int row, string skin)
	{
		base.Init(id, col, row, skin);
		// Runs after base.Init and replaces the 0.5 catch-out scale with 0.3.
		catchoutScale = new Vector3(0.3f, 0.3f, 0.3f);
	}

	protected override bool IsLineHaveObject(int col, int row)
	{
		if (BoardInstance.IsCandyNullAtColRow(col, row) && BoardInstance.IsCandyNullAtColRow(col + 1, row))
		{
			return !BoardInstance.IsCandyNullAtColRow(col + 2, row);
		}
		return true;
	}

	protected override bool IsLineHaveHole(int col, int row)
	{
		if (BoardInstance.IsBoardHaveHoleAtColRow(col, row))
		{
			return true;
		}
		if (!BoardInstance.IsBoardHaveHoleAtColRow(col + 1, row))
		{
			return BoardInstance.IsBoardHaveHoleAtColRow(col + 2, row);
		}
		return true;
	}

	/// <summary>
	/// The logic matches the base, but the object and hole checks it calls are the three-wide
	/// overrides.
	/// </summary>
	protected override int getAvailableRowBelow(int belowcol, int belowrow)
	{
		if (IsLineHaveObject(belowcol, belowrow))
		{
			return -1;
		}
		if (IsLineHaveHole(belowcol, belowrow))
		{
			return checkBelowHoleEnoughSpace(belowcol, belowrow);
		}
		return belowrow;
	}

	protected override int checkBelowHoleEnoughSpace(int col, int row)
	{
		// Needs one more row than the two-tall case: row+2 must stay below boardRow-1, otherwise
		// the result is -2.
		if (row + 2 >= BoardInstance.boardRow - 1)
		{
			return -2;
		}
		return getAvailableRowBelowHole(col, row + 1);
	}

	/// <summary>
	/// Both rows after the hole must be clear before getAvailableRowBelow checks the third.
	/// Example: with a hole at row 4 and rows 5, 6 and 7 empty, the target is 7, so the gift covers
	/// rows 5 to 7.
	/// </summary>
	protected override int getAvailableRowBelowHole(int belowholecol, int belowholerow)
	{
		if (IsLineHaveObject(belowholecol, belowholerow))
		{
			return -1;
		}
		if (IsLineHaveHole(belowholecol, belowholerow))
		{
			return checkBelowHoleEnoughSpace(belowholecol, belowholerow);
		}
		if (IsLineHaveObject(belowholecol, belowholerow + 1))
		{
			return -1;
		}
		if (IsLineHaveHole(belowholecol, belowholerow + 1))
		{
			return checkBelowHoleEnoughSpace(belowholecol, belowholerow + 1);
		}
		return getAvailableRowBelow(belowholecol, belowholerow + 2);
	}

	protected override void updateLandingState()
	{
		if (giftFake.IsEndOfAnimation())
		{
			int targetRow = getRowCandyCanMoveDown();
			if (targetRow == -2)
			{
				free();
			}
			else
			{
				switchState(State.NORMAL);
			}
		}
		updateNormalState();
	}
}
