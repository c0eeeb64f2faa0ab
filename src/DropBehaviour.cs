/*
 * Runs one board piece as a per-frame state machine: Update calls the action stored for the
 * current State, and each action moves the piece toward mDestinationPosition and picks the next
 * state. cross and down move the piece's entry in BoardInstance.listCandies before they record
 * mCol/mRow, so the list and the piece agree while it travels. GEN, NORMAL, MOVEDOWN and LANDING
 * check the cells below every frame through updateNormalState, so the piece keeps dropping as
 * cells empty. After landing, a getRowCanMoveDown answer of -2 sends it to free.
 */
using System;
using UnityEngine;

/// <summary>
/// A 1×1 piece that falls with the board like a candy and is freed when it can fall no further
/// (the bottom row, or only holes below).
/// </summary>
public class DropBehaviour : BoardObject, ISwapable, ICrossable, IDownable
{
    public enum State
    {
        FLYING, GEN, NORMAL, MOVEDOWN, LANDING, CROSS, SWAP, CATCHOUT
    }

    public State state;
    public float flyingSpeed;
    public float swapSpeed;
    public float downMax;
    public float downSpeed;
    public float downAceleration;
    public float crossSpeed;
    public float CatchOutSpeed;
    protected float speed;
    protected Vector3 mDestinationPosition;
    protected Action[] actions;
    protected BoardBehaviours BoardInstance;

    public override bool IsInNormalState()
    {
        return state == State.NORMAL || state == State.LANDING;
    }

    /// <summary>
    /// Leaves the board.
    /// </summary>
    protected virtual void free()
    {
        // Clears the cell at the current mCol/mRow, so it has to run before those change; Unity's
        // Destroy waits until the end of the frame.
        BoardInstance.listCandies[mCol][mRow] = null;
        Destroy(gameObject);
    }

    protected virtual void switchState(State newstate)
    {
        switch (newstate)
        {
            case State.NORMAL:
                setAnim("normal", true);
                break;
            case State.LANDING:
                setAnim("landing", false);
                break;
            // Every other state loops the falling clip; landing is the only clip started with
            // false, and updateLandingState waits for it to end.
            default:
                setAnim("falling", true);
                break;
        }
        state = newstate;
    }

    protected virtual void InitAction()
    {
        var states = Enum.GetValues(typeof(State));
        // Sized from the enum so each State has a slot; CATCHOUT stays null, and Update's ?. then
        // leaves a piece in that state untouched.
        actions = new Action[states.Length];
        actions[(int)State.FLYING] = updateFlyingState;
        actions[(int)State.GEN] = updateGenState;
        actions[(int)State.NORMAL] = updateNormalState;
        actions[(int)State.MOVEDOWN] = updateMoveDownState;
        actions[(int)State.LANDING] = updateLandingState;
        actions[(int)State.CROSS] = updateCrossState;
        actions[(int)State.SWAP] = updateSwapState;
    }

    protected virtual void Init(int id, int col, int row, string skin)
    {
        // The action table and board reference are set up only while isInited is false. Cell, skin
        // and starting speed are reset on every call, so a reused piece starts slow again.
        if (isInited == false)
        {
            base.Init();
            InitAction();
            BoardInstance = BoardBehaviours.Instance;
        }
        mID = id;
        mCol = col;
        mRow = row;
        currentSkin = skin;
        speed = downSpeed;
    }

    public virtual void InitGen(int id, int col, int row, string skin, Vector3 position)
    {
        Init(id, col, row, skin);
        mDestinationPosition = position;
        switchState(State.GEN);
    }

    public void swap(int col, int row, Vector3 swapposition)
    {
        // Unlike cross and down, this records the new cell without moving the board list entry, so
        // the caller keeps listCandies in step; a swap ends in NORMAL, with no landing clip.
        mCol = col;
        mRow = row;
        mDestinationPosition = swapposition;
        switchState(State.SWAP);
    }

    public void cross(int col, int row, Vector3 crossposition)
    {
        BoardInstance.updateObjectInList(mCol, mRow, col, row);
        mCol = col;
        mRow = row;
        mDestinationPosition = crossposition;
        switchState(State.CROSS);
    }

    protected void down(int col, int row, Vector3 downposition)
    {
        BoardInstance.updateObjectInList(mCol, mRow, col, row);
        mCol = col;
        mRow = row;
        mDestinationPosition = downposition;
        switchState(State.MOVEDOWN);
    }

    private void Update()
    {
        if (isPauseGame == false)
        {
            actions[(int)state]?.Invoke();
        }
    }

    /// <summary>
    /// Same answers as the candy's: the first free row below past holes, -1 when the cell below is
    /// taken, -2 when there is nothing below but holes or the piece is on the last row.
    /// </summary>
    private int getAvailableRowBelow(int belowcol, int belowrow)
    {
        if (BoardInstance.IsBoardHaveHoleAtColRow(belowcol, belowrow))
        {
            if (belowrow >= BoardInstance.boardRow - 1)
            {
                return -2;
            }
            // Example, with boardRow 9 and the piece on row 5: a hole on 6 and an empty 7 give 7;
            // a hole on 6 and a piece on 7 give -1; holes on 6, 7 and 8 give -2.
            return getAvailableRowBelow(belowcol, belowrow + 1);
        }
        return BoardInstance.IsCandyNullAtColRow(belowcol, belowrow) ? belowrow : -1;
    }

    protected int getRowCanMoveDown()
    {
        if (mRow == BoardInstance.boardRow - 1)
        {
            return -2;
        }
        return getAvailableRowBelow(mCol, mRow + 1);
    }

    private void moveToDestination(float moveSpeed)
    {
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, mDestinationPosition, moveSpeed * Time.smoothDeltaTime);
    }

    private void updateDownSpeed()
    {
        // Example: downSpeed 5 and downAceleration 30 at 1/30 s frames add 1 per frame. With
        // downMax 12, a speed of 11.5 reaches 12.5 for one frame, then is set to 12.
        speed = speed < downMax ? speed + downAceleration * Time.smoothDeltaTime : downMax;
    }

    protected void updateFlyingState()
    {
        if (transform.localPosition != mDestinationPosition)
        {
            moveToDestination(flyingSpeed);
        }
        else
        {
            switchState(State.LANDING);
        }
    }

    protected void updateGenState()
    {
        if (transform.localPosition != mDestinationPosition)
        {
            updateDownSpeed();
            moveToDestination(speed);
        }
        else
        {
            speed = downSpeed;
            switchState(State.LANDING);
        }
        // Runs while the piece is still arriving, so an empty cell below the target row turns GEN
        // straight into MOVEDOWN toward the lower row.
        updateNormalState();
    }

    protected void updateNormalState()
    {
        int row = getRowCanMoveDown();
        if (row > -1)
        {
            down(mCol, row, BoardInstance.getBoardPositionWithColRow(mCol, row));
        }
    }

    protected void updateMoveDownState()
    {
        if (transform.localPosition != mDestinationPosition)
        {
            updateDownSpeed();
            moveToDestination(speed);
            // A cell that empties below extends the fall without stopping, and down does not reset
            // speed, so the gathered speed carries over.
            updateNormalState();
        }
        else
        {
            speed = downSpeed;
            switchState(State.LANDING);
        }
    }

    /// <summary>
    /// Once landed, a drop that can fall no further is freed.
    /// </summary>
    protected void updateLandingState()
    {
        if (IsEndOfAnimation())
        {
            if (getRowCanMoveDown() == -2)
            {
                // Only a piece over nothing but holes, or on the last row, is freed; one resting
                // on another piece goes back to NORMAL.
                free();
                return;
            }
            switchState(State.NORMAL);
        }
        updateNormalState();
    }

    protected void updateCrossState()
    {
        if (transform.localPosition != mDestinationPosition)
        {
            moveToDestination(crossSpeed);
        }
        else
        {
            switchState(State.LANDING);
        }
    }

    protected void updateSwapState()
    {
        if (transform.localPosition != mDestinationPosition)
        {
            moveToDestination(swapSpeed);
        }
        else
        {
            switchState(State.NORMAL);
        }
    }
}
