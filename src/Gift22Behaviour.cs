/*
 * Drives a gift that covers a two-by-two block of board cells. The gift object sits in the
 * lower-left cell, and GiftPartBehaviour placeholders registered in the board list fill the other
 * cells, while a child Spine object shows the picture. Update runs one handler per State from the
 * actions table, and the falling states move the gift row by row through getRowCandyCanMoveDown
 * and down, which shifts the parts by the same offset. When landing finds no room below (result
 * -2), free releases the gift's cells and catchOut flies it along a curve to a target transform,
 * where it posts a collect event and destroys itself. Init must run before Update, since it builds
 * the actions table and sets BoardInstance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Gift22Behaviour : GiftBehaviour
{
	public enum State : int
	{
		GEN = 0,
		NORMAL = 1,
		MOVEDOWN = 2,
		LANDING = 3,
		CATCHOUT = 4,
	}

	protected Vector3 catchoutScale = new Vector3(0.5f, 0.5f, 0.5f);

	public State state;

	public float downMax;

	public float downSpeed;

	public float downAceleration;

	public float CatchOutSpeed;

	protected Vector3 mDestinationPosition;

	protected Action[] actions;

	protected BoardGiftBehaviour BoardInstance;

	protected SpineAnimationBehaviour giftFake;

	protected List<GiftPartBehaviour> giftParts;

	/// <summary>
	/// How many rows of parts above the gift are still waiting to be created because those cells
	/// were not normal tiles; 0 means the shape is complete.
	/// </summary>
	protected int NumOfLinePartToSpawn;

	protected CurvePath curvePath;

	protected float timeCount;

	protected float speed;

	protected bool isFirstLanding;

	protected void createGiftFake()
	{
		GameObject fakeObject = Instantiate(Resources.Load("prefabs/puzzle/fakegift")) as GameObject;
		fakeObject.transform.SetParent(transform);
		fakeObject.transform.localScale = Vector3.one;
		giftFake = fakeObject.GetComponent<SpineAnimationBehaviour>();
		giftFake.Init();
		setGiftFakePosition(fakeObject.transform);
	}

	/// <summary>
	/// Offsets the fake by half a tile plus 0.15 on each axis from the gift's origin, toward the
	/// centre of the two-by-two block.
	/// </summary>
	protected virtual void setGiftFakePosition(Transform fake)
	{
		Vector3 localPosition = Vector3.zero;

		localPosition.x += BoardInstance.boardTileW / 2f + 0.15f;
		localPosition.y += BoardInstance.boardTileH / 2f + 0.15f;
		fake.localPosition = localPosition;
	}

	/// <summary>
	/// The right-hand cell of the gift's own row is always created. The upper row is added only
	/// when the gift is below row 0 and both cells above are normal tiles; otherwise
	/// NumOfLinePartToSpawn stays 1 and down adds that row later.
	/// </summary>
	protected virtual void createGiftParts(int col, int row)
	{
		giftParts = new List<GiftPartBehaviour>();
		createPart(col + 1, row);
		NumOfLinePartToSpawn = 1;
		if (row > 0 && BoardInstance.IsBoardTileNormalAtColRow(col, row - 1) && BoardInstance.IsBoardTileNormalAtColRow(col + 1, row - 1))
		{
			createPart(col, row - 1);
			createPart(col + 1, row - 1);
			NumOfLinePartToSpawn = 0;
		}
	}

	/// <summary>
	/// Parts sit at the gift's origin and act only as blockers: isBlock is set and the board list
	/// holds them at (col,row), so the cell counts as occupied.
	/// </summary>
	protected void createPart(int col, int row)
	{
		GameObject partObject = Instantiate(Resources.Load("prefabs/puzzle/giftpart")) as GameObject;
		partObject.transform.SetParent(transform);
		partObject.transform.localPosition = Vector3.zero;
		GiftPartBehaviour part = partObject.GetComponent<GiftPartBehaviour>();
		part.isBlock = true;
		part.Init(col, row);
		BoardInstance.setObjectInList(partObject, col, row);
		giftParts.Add(part);
	}

	protected virtual void down(int col, int row, Vector3 downposition)
	{
		// The offsets must be taken before downMain overwrites mCol and mRow. For example, moving
		// from row 3 to row 4 gives deltaRow 1, which downParts adds to every part.
		int deltaCol = col - mCol;
		int deltaRow = row - mRow;
		downMain(col, row, downposition);
		downParts(deltaCol, deltaRow);
		// Fills the deferred upper row once the cells above the new position are normal tiles.
		if (NumOfLinePartToSpawn != 0 && BoardInstance.IsBoardTileNormalAtColRow(col, row - 1) && BoardInstance.IsBoardTileNormalAtColRow(col + 1, row - 1))
		{
			createPart(col, row - 1);
			createPart(col + 1, row - 1);
			NumOfLinePartToSpawn = 0;
		}
	}

	protected void downMain(int col, int row, Vector3 downposition)
	{
		// Moves the gift's entry in the board list from its old cell to the new one before the
		// coordinates change.
		BoardInstance.updateObjectInList(mCol, mRow, col, row);
		mCol = col;
		mRow = row;
		mDestinationPosition = downposition;
		switchState(State.MOVEDOWN);
	}

	protected void downParts(int deltacol, int deltarow)
	{
		GiftPartBehaviour giftPartBehaviour;
		for (int i = 0; i < giftParts.Count; i++)
		{
			giftPartBehaviour = giftParts[i];
			BoardInstance.updateObjectInList(giftPartBehaviour.mCol, giftPartBehaviour.mRow, giftPartBehaviour.mCol + deltacol, giftPartBehaviour.mRow + deltarow);
			giftPartBehaviour.Init(giftPartBehaviour.mCol + deltacol, giftPartBehaviour.mRow + deltarow);
		}
	}

	protected void clearGiftParts()
	{
		if (giftParts.Count == 0)
		{
			return;
		}
		for (int i = 0; i < giftParts.Count; i++)
		{
			Destroy(giftParts[i].gameObject);
		}
		giftParts.Clear();
	}

	protected void clearGiftFake()
	{
		if (giftFake == null)
		{
			return;
		}
		Destroy(giftFake.gameObject);
		giftFake = null;
	}

	/// <summary>
	/// Collects the reward for mID, empties the gift's own cell, removes the gift from the board's
	/// gift list, returns the game to its run state and starts the flight toward gift2Transform.
	/// </summary>
	protected virtual void clearMain()
	{
		BoardInstance.collectReward(mID);
		BoardInstance.setObjectInList(null, mCol, mRow);
		BoardInstance.removeGiftFromList(this);
		MonoSingleton<GameInstanceBehaviour>.Instance.switchToRunState();
		catchOut(MonoSingleton<GameInstanceBehaviour>.Instance.gift2Transform.position);
	}

	protected void free()
	{
		// Parts are cleared before the main entry; the gift then leaves the board and enters
		// CATCHOUT.
		clearGiftParts();
		clearMain();
	}

	/// <summary>
	/// Sets the Spine animation and the skin (currentSkin plus a state suffix) for the new state,
	/// then stores the state. CATCHOUT changes no animation.
	/// </summary>
	protected void switchState(State newstate)
	{
		switch (newstate)
		{
		case State.GEN:
			giftFake.setAnim("gift_fall", true);
			giftFake.setSkin(currentSkin + "_fall");
			giftFake.resetAnimation(true);
			break;
		case State.NORMAL:
			giftFake.setAnim("gift_idle", true);
			giftFake.setSkin(currentSkin + "_idle");
			giftFake.resetAnimation(true);
			break;
		case State.MOVEDOWN:
			giftFake.setAnim("gift_fall", true);
			giftFake.setSkin(currentSkin + "_fall");
			giftFake.resetAnimation(true);
			break;
		case State.LANDING:
			// The first landing after InitGen plays its own animation once, and later landings use
			// gift_landing. Both are set without the looping flag the other states pass, so
			// updateLandingState can wait for IsEndOfAnimation.
			if (isFirstLanding)
			{
				giftFake.setAnim("gift_landing_first");
				giftFake.setSkin(currentSkin + "_landing_first");
				giftFake.resetAnimation(true);
				isFirstLanding = false;
			}
			else
			{
				giftFake.setAnim("gift_landing");
				giftFake.setSkin(currentSkin + "_landing");
				giftFake.resetAnimation(true);
			}
			break;
		}
		state = newstate;
	}

	protected virtual void catchOut(Vector3 des)
	{
		Singleton<SoundController>.Instance.playSound(GameConsts.DEFAULT_SOUND_GIFT_FLY);
		// Order 102 draws the fake one step above the trail, which Init puts at 101.
		giftFake.changeSortingOrder(102);
		BoardInstance.giftCatchOutList.Add(gameObject);
		curvePath = new CurvePath();
		// The curve runs from the gift's current world position to des, and timeCount is its
		// parameter from 0 to 1.
		curvePath.setPoint(transform.position, des);
		timeCount = 0f;
		switchState(State.CATCHOUT);
	}

	public override bool IsInNormalState()
	{
		// LANDING also counts as normal, so a landing gift is treated as settled.
		return state == State.NORMAL || state == State.LANDING;
	}

	private void InitAction()
	{
		// The table is indexed by each State's int value, which works because State runs 0 to 4
		// with no gaps. A new State needs a case here, or Update finds null and does nothing.
		Array values = Enum.GetValues(typeof(State));
		actions = new Action[values.Length];
		foreach (State state in values)
		{
			switch (state)
			{
			case State.GEN:
				actions[(int)state] = updateGenState;
				break;
			case State.NORMAL:
				actions[(int)state] = updateNormalState;
				break;
			case State.MOVEDOWN:
				actions[(int)state] = updateMoveDownState;
				break;
			case State.LANDING:
				actions[(int)state] = updateLandingState;
				break;
			case State.CATCHOUT:
				actions[(int)state] = updateCatchOutState;
				break;
			}
		}
	}

	protected virtual void Init(int id, int col, int row, string skin)
	{
		InitAction();
		isBlock = true;
		isCollectable = true;
		// BoardInstance must be set before createGiftFake and createGiftParts, because both read
		// it.
		BoardInstance = (BoardGiftBehaviour)BoardBehaviours.Instance;
		mID = id;
		mCol = col;
		mRow = row;
		currentSkin = skin;
		// Fall speed starts at downSpeed and then grows through updateDownSpeed.
		speed = downSpeed;
		// Expects a TrailRenderer on the first child.
		TrailRenderer trail = transform.GetChild(0).GetComponent<TrailRenderer>();
		trail.sortingLayerName = "candy";
		trail.sortingOrder = 101;
		trail.materials = new Material[1] { MonoSingleton<GameInstanceBehaviour>.Instance.giftMaterialList[1] };
		createGiftFake();
		createGiftParts(mCol, mRow);
	}

	public void InitGen(int id, int col, int row, string skin, Vector3 position)
	{
		Init(id, col, row, skin);
		// The fall target, compared against localPosition in updateGenState.
		mDestinationPosition = position;
		isFirstLanding = true;
		switchState(State.GEN);
	}

	/// <summary>
	/// True unless both cells of this row under the gift's width report no candy.
	/// </summary>
	protected virtual bool IsLineHaveObject(int col, int row)
	{
		if (BoardInstance.IsCandyNullAtColRow(col, row))
		{
			return !BoardInstance.IsCandyNullAtColRow(col + 1, row);
		}
		return true;
	}

	protected virtual bool IsLineHaveHole(int col, int row)
	{
		if (BoardInstance.IsBoardHaveHoleAtColRow(col, row))
		{
			return true;
		}
		return BoardInstance.IsBoardHaveHoleAtColRow(col + 1, row);
	}

	/// <summary>
	/// Returns the next row down, -1 when that row is blocked, or the result of the hole search.
	/// Example: with 9 board rows, the gift at row 3 and a hole at row 4, checkBelowHoleEnoughSpace
	/// checks 5 &lt; 8, finds row 5 empty, and getAvailableRowBelow(col,6) returns 6, so the gift
	/// covers rows 5 and 6 past the hole.
	/// </summary>
	protected virtual int getAvailableRowBelow(int belowcol, int belowrow)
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

	protected virtual int checkBelowHoleEnoughSpace(int col, int row)
	{
		// -2 means the hole lies too close to the bottom to hold the gift below it, and
		// updateLandingState treats -2 as the signal to collect.
		if (row + 1 >= BoardInstance.boardRow - 1)
		{
			return -2;
		}
		return getAvailableRowBelowHole(col, row + 1);
	}

	protected virtual int getAvailableRowBelowHole(int belowholecol, int belowholerow)
	{
		if (IsLineHaveObject(belowholecol, belowholerow))
		{
			return -1;
		}
		if (IsLineHaveHole(belowholecol, belowholerow))
		{
			return checkBelowHoleEnoughSpace(belowholecol, belowholerow);
		}
		return getAvailableRowBelow(belowholecol, belowholerow + 1);
	}

	protected int getRowCandyCanMoveDown()
	{
		// -2 on the last row. Callers move only on a value above -1, so both -1 and -2 mean stay.
		if (mRow == BoardInstance.boardRow - 1)
		{
			return -2;
		}
		return getAvailableRowBelow(mCol, mRow + 1);
	}

	/// <summary>
	/// Adds downAceleration per second until downMax is reached. The frame that overshoots keeps
	/// the larger value, and the next frame clamps it. For example, acceleration 20 at
	/// smoothDeltaTime 0.02 adds 0.4 per frame.
	/// </summary>
	protected void updateDownSpeed()
	{
		if (speed < downMax)
		{
			speed += downAceleration * Time.smoothDeltaTime;
		}
		else
		{
			speed = downMax;
		}
	}

	private void Update()
	{
		if (!isPauseGame)
		{
			// While the game is paused every handler is skipped, so movement and the catch-out
			// timer stop.
			actions[(int)state]?.Invoke();
		}
	}

	protected virtual void updateGenState()
	{
		if (transform.localPosition != mDestinationPosition)
		{
			updateDownSpeed();
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, mDestinationPosition, speed * Time.smoothDeltaTime);
		}
		else
		{
			speed = downSpeed;
			switchState(State.LANDING);
		}
		// Checking for room below on every frame lets a falling gift turn into MOVEDOWN toward a
		// lower row before it reaches its target.
		updateNormalState();
	}

	protected void updateNormalState()
	{
		int targetRow = getRowCandyCanMoveDown();
		if (targetRow > -1)
		{
			down(mCol, targetRow, BoardInstance.getBoardPositionWithColRow(mCol, targetRow));
		}
	}

	protected virtual void updateMoveDownState()
	{
		if (transform.localPosition != mDestinationPosition)
		{
			updateDownSpeed();
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, mDestinationPosition, speed * Time.smoothDeltaTime);
		}
		else
		{
			Singleton<SoundController>.Instance.playSound(GameConsts.DEFAULT_SOUND_DROP_INDEX);
			int targetRow = getRowCandyCanMoveDown();
			if (targetRow > -1)
			{
				down(mCol, targetRow, BoardInstance.getBoardPositionWithColRow(mCol, targetRow));
			}
			else
			{
				// Speed is reset only on landing, so the gift keeps accelerating across
				// consecutive rows.
				speed = downSpeed;
				switchState(State.LANDING);
				return;
			}
		}
		// This also runs while the gift is still travelling, so its board row can move further
		// down before the visual arrives, and MoveTowards follows the newest mDestinationPosition.
		updateNormalState();
	}

	protected virtual void updateLandingState()
	{
		// Waits for the landing animation to end before deciding. A result of -2 (bottom row, or
		// no room past a hole) collects the gift; anything else settles it in NORMAL.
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

	private void updateCatchOutState()
	{
		// CatchOutSpeed is a field and keeps this growth of 0.5 per second, so each frame moves
		// further along the curve. For example, speed 1 at smoothDeltaTime 0.02 becomes 1.01 and
		// adds 0.0202 to timeCount.
		CatchOutSpeed += 0.5f * Time.smoothDeltaTime;
		timeCount += CatchOutSpeed * Time.smoothDeltaTime;
		transform.position = curvePath.CalculateBezierPoint(timeCount);
		if (timeCount <= 0.3f)
		{
			return;
		}
		// At the end of the curve it reports the mission, plays the collect sound, refreshes the
		// reward text and destroys the gift.
		if (timeCount >= 1f)
		{
			UpdateMission(mID);
			Singleton<SoundController>.Instance.playSound(GameConsts.DEFAULT_SOUND_GIFT_COLLECT);
			BoardInstance.updateRewardText();
			Destroy(gameObject);
		}
	}

	private void UpdateMission(int mId)
	{
		// The id is sent as text with ".0" appended, so 5 becomes "5.0".
		EvenDispatcherExtension.PostEvent(EventDispatcher.Instance, EventID.OnCollect, mId + ".0");
	}
}
