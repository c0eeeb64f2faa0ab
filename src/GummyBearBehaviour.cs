using DG.Tweening;
using UnityEngine;

/// <summary>
/// Bear that climbs one cell per game turn while the game is in START, and leaves the board from
/// the top.
/// </summary>
public class GummyBearBehaviour : CandyBehaviour, IHitable, ISwapable, ICrossable, IDownable
{
	private int currentGameTurn;

	private BoardBakingBehaviour boardBaking;
    static TweenCallback bcf;

	public GummyBearBehaviour()
	{
	}

	public void InitBear(int id, int col, int row)
	{
		Init(id, col, row, GetSkin(id));
		switchState(State.NORMAL);
		currentGameTurn = MonoSingleton<GameInstanceBehaviour>.Instance.getCurrentTurn();
        // The cast throws if the board is not a BoardBakingBehaviour.
        boardBaking = (BoardBakingBehaviour)BoardInstance;
	}

	public override bool IsInNormalState()
	{
		return true;
	}

	private string GetSkin(int id)
	{
		// Out-of-range ids fall back to the skin at index 0.
		if (id < 0 || id > GameModel.Instance.candynamelist.Length - 1)
		{
			id = 0;
		}
		return GameModel.Instance.candynamelist[id] + "_gummybear";
	}

	public override int getCandyID()
	{
		return 18;
	}

	public override void setPowerCandy(int type)
	{
		// Bears never become power candies; type is ignored.
		mPow = 0;
	}

	public override void resetSkin()
	{
		setSkin(GetSkin(mID));
	}

	protected override void updateNormalState()
	{
		// moveUp refreshes currentGameTurn, so this fires once per turn change.
		if (MonoSingleton<GameInstanceBehaviour>.Instance.state == GameInstanceBehaviour.State.START && currentGameTurn != MonoSingleton<GameInstanceBehaviour>.Instance.getCurrentTurn())
		{
			moveUp();
		}
		else
		{
			base.updateNormalState();
		}
	}

	protected override void down(int col, int row, Vector3 downposition)
	{
		base.down(col, row, downposition);
		// A bear that falls away from the top stops counting as on top.
		if (MonoSingleton<GameInstanceBehaviour>.Instance.GummyBearsOnTop.Contains(this) && !IsTopRow())
		{
			MonoSingleton<GameInstanceBehaviour>.Instance.GummyBearsOnTop.Remove(this);
		}
	}

	private void moveUp()
	{
		currentGameTurn = MonoSingleton<GameInstanceBehaviour>.Instance.getCurrentTurn();
		if (!IsTopRow())
		{
			BoardObject boardObjectWithColRow = BoardInstance.getBoardObjectWithColRow(mCol, mRow - 1);
			// Stops when the cell above is empty or holds another bear. Only a non-blocking
			// ISwapable is swapped.
			if (!(boardObjectWithColRow != null) || !(boardObjectWithColRow.GetType() != typeof(GummyBearBehaviour)))
			{
				return;
			}
			ISwapable component = boardObjectWithColRow.GetComponent<ISwapable>();
			if (!boardObjectWithColRow.isBlock && component != null)
			{
				setAnim("gummybear_up", false, 0f);
				int oldCol = mCol;
				int oldRow = mRow;
				int otherCol = boardObjectWithColRow.mCol;
				int otherRow = boardObjectWithColRow.mRow;
				swap(otherCol, otherRow, BoardInstance.getBoardPositionWithColRow(otherCol, otherRow));
				component.swap(oldCol, oldRow, BoardInstance.getBoardPositionWithColRow(oldCol, oldRow));
				// Both board slots are rewritten so listCandies matches the swapped positions.
				BoardInstance.listCandies[oldCol][oldRow] = boardObjectWithColRow.gameObject;
				BoardInstance.listCandies[otherCol][otherRow] = base.gameObject;
			}
			if (IsTopRow())
			{
				MonoSingleton<GameInstanceBehaviour>.Instance.GummyBearsOnTop.Add(this);
			}
		}
		else
		{
			MoveOutBoard();
		}
    }

    public void MoveOutBoard()
	{
		Vector3 position = base.transform.position;
		position.y += BoardInstance.boardTileH + 0.1f;
		// SetSpeedBased makes 5 a speed in units per second, not a duration. The move covers one
		// tile plus 0.1.
		base.transform.DOMove(position, 5f).SetSpeedBased().OnComplete(delegate
		{
			// Only one popup coroutine runs, however many bears leave.
			if (MonoSingleton<GameInstanceBehaviour>.Instance.showMoreTurnCoroutine == null)
			{
				MonoSingleton<GameInstanceBehaviour>.Instance.showMoreTurnCoroutine = MonoSingleton<GameInstanceBehaviour>.Instance.StartCoroutine(MonoSingleton<GameInstanceBehaviour>.Instance.WaitToShowMoreTurnPopup());
			}
		});
	}

	public void DropToBottom()
	{
		// Hits every non-bear candy below the bear in its column.
		for (int i = mRow + 1; i < BoardInstance.boardRow; i++)
		{
			CandyBehaviour candyScriptWithColRow = BoardInstance.getCandyScriptWithColRow(mCol, i);
			if (candyScriptWithColRow != null && candyScriptWithColRow.GetType() != typeof(GummyBearBehaviour))
			{
				candyScriptWithColRow.hit();
			}
		}
	}

	/// <summary>
	/// Top means no board object anywhere above in this column, not only row 0.
	/// </summary>
	public bool IsTopRow()
	{
		if (mRow <= 0)
		{
			return true;
		}
		for (int num = mRow - 1; num >= 0; num--)
		{
			BoardObject boardObjectWithColRow = BoardInstance.getBoardObjectWithColRow(mCol, num);
			if (boardObjectWithColRow != null)
			{
				return false;
			}
		}
		return true;
	}

	protected override void ReturnToPool(bool isRemoveFromBoard)
	{
		if (isRemoveFromBoard)
		{
			BoardInstance.removeCandyFromList(this);
		}
		if (MonoSingleton<GameInstanceBehaviour>.Instance.GummyBearsOnTop.Contains(this))
		{
			MonoSingleton<GameInstanceBehaviour>.Instance.GummyBearsOnTop.Remove(this);
		}
		// boardBaking is set only in InitBear, so that must have run. The object is destroyed
		// rather than pooled.
		boardBaking.CollectBear();
		Destroy(gameObject);
	}
}
