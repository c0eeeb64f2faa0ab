/*
 * A gummy bear candy that climbs one cell per player turn by swapping with the object above it.
 * Once nothing is left above it, a new turn makes it slide off the top of the board and start the
 * more-turns popup. GameInstanceBehaviour.GummyBearsOnTop holds bears that have nothing above
 * them, and down and ReturnToPool take a bear out of that list. Removal hands the bear to
 * BoardBakingBehaviour.CollectBear and destroys it instead of pooling it.
 */
using DG.Tweening;
using UnityEngine;

public class GummyBearBehaviour : CandyBehaviour, IHitable, ISwapable, ICrossable, IDownable
{
	/// <summary>
	/// The turn number this bear last acted on; moveUp runs at most once per turn change.
	/// </summary>
	private int currentGameTurn;

	private BoardBakingBehaviour boardBaking;

	public void InitBear(int id, int col, int row)
	{
		Init(id, col, row, GetSkin(id));
		switchState(State.NORMAL);
		currentGameTurn = MonoSingleton<GameInstanceBehaviour>.Instance.getCurrentTurn();
        // This explicit cast throws unless BoardInstance is a BoardBakingBehaviour.
        boardBaking = (BoardBakingBehaviour)BoardInstance;
	}

	public override bool IsInNormalState()
	{
		return true;
	}

	private string GetSkin(int id)
	{
		// Out-of-range ids fall back to entry 0; for example, id 7 with six names uses
		// candynamelist[0].
		if (id < 0 || id > GameModel.Instance.candynamelist.Length - 1)
		{
			id = 0;
		}
		return GameModel.Instance.candynamelist[id] + "_gummybear";
	}

	public override int getCandyID()
	{
		return (int)CandyFields.TYPEID.GUMMY;
	}

	public override void setPowerCandy(int type)
	{
		// Bears never carry a power, so the requested type is ignored.
		mPow = 0;
	}

	public override void resetSkin()
	{
		setSkin(GetSkin(mID));
	}

	protected override void updateNormalState()
	{
		// The bear moves only while the game is in START and the turn counter has changed since
		// its last move.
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
			// A gap directly above or another bear stops the climb for this turn.
			BoardObject above = BoardInstance.getBoardObjectWithColRow(mCol, mRow - 1);
			if (above == null || above.GetType() == typeof(GummyBearBehaviour))
			{
				return;
			}
			ISwapable swapable = above.GetComponent<ISwapable>();
			if (!above.isBlock && swapable != null)
			{
				setAnim("gummybear_up", false, 0f);
				int oldCol = mCol;
				int oldRow = mRow;
				int otherCol = above.mCol;
				int otherRow = above.mRow;
				swap(otherCol, otherRow, BoardInstance.getBoardPositionWithColRow(otherCol, otherRow));
				swapable.swap(oldCol, oldRow, BoardInstance.getBoardPositionWithColRow(oldCol, oldRow));
				// The two swap calls move the objects, and the board array is rewritten here so
				// that lookups see the exchange.
				BoardInstance.listCandies[oldCol][oldRow] = above.gameObject;
				BoardInstance.listCandies[otherCol][otherRow] = gameObject;
			}
			if (IsTopRow())
			{
				MonoSingleton<GameInstanceBehaviour>.Instance.GummyBearsOnTop.Add(this);
			}
		}
		else
		{
			// The bear is already at the top when a new turn starts, so it leaves the board.
			MoveOutBoard();
		}
    }

    public void MoveOutBoard()
	{
		Vector3 position = transform.position;
		position.y += BoardInstance.boardTileH + 0.1f;
		// SetSpeedBased makes 5 a speed in units per second for a rise of one tile height plus
		// 0.1. The popup coroutine starts only if none is already stored.
		transform.DOMove(position, 5f).SetSpeedBased().OnComplete(delegate
		{
			if (MonoSingleton<GameInstanceBehaviour>.Instance.showMoreTurnCoroutine == null)
			{
				MonoSingleton<GameInstanceBehaviour>.Instance.showMoreTurnCoroutine = MonoSingleton<GameInstanceBehaviour>.Instance.StartCoroutine(MonoSingleton<GameInstanceBehaviour>.Instance.WaitToShowMoreTurnPopup());
			}
		});
	}

	public void DropToBottom()
	{
		// Hits every non-bear candy below it in the same column, down to the last row.
		for (int i = mRow + 1; i < BoardInstance.boardRow; i++)
		{
			CandyBehaviour below = BoardInstance.getCandyScriptWithColRow(mCol, i);
			if (below != null && below.GetType() != typeof(GummyBearBehaviour))
			{
				below.hit();
			}
		}
	}

	public bool IsTopRow()
	{
		// "Top" means row 0, or every cell above in the column is empty.
		if (mRow <= 0)
		{
			return true;
		}
		for (int row = mRow - 1; row >= 0; row--)
		{
			BoardObject above = BoardInstance.getBoardObjectWithColRow(mCol, row);
			if (above != null)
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
		boardBaking.CollectBear();
		Destroy(gameObject);
	}
}
