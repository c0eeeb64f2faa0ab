/*
 * Drives one pooled, Spine-animated candy piece through a per-frame state machine: the `state`
 * field selects a handler from the `actions` table that `Init` builds once. Entry points such as
 * `InitGen`, `InitFLying`, `cross`, `swap`, `shuffle`, `hit`, `explode` and `unify` set a target
 * position or timer and switch state. The Update handlers then move the candy, apply gravity
 * against board queries, and finally return it to a pool. `switchState` pairs each state with an
 * animation and reapplies the skin from `mPow` and `isfish`. `timecount`, `speed` and
 * `mDestinationPosition` are shared by several states and reset as each state begins.
 */
using Spine;
using System.Collections;
using UnityEngine;

public class CandyBehaviour : BoardObject, IHitable, ICrossable, IDownable, ISwapable
{
    /// <summary>
    /// Members must keep their default contiguous values from 0, because `InitAction` sizes
    /// `actions` by the member count and indexes it with `(int)state`.
    /// </summary>
    public enum State
    {
        FLYING, GEN, NORMAL, MOVEDOWN, LANDING, CROSS, SWAP, WAITEXPLODE, EXPLODE, SPECIALDISAPPEAR,
        UNIFY, WAITUNIFY, KNOCKOUT, CATCHOUT, SHUFFLE, DISCONNECT
    }

    public State state;
    public float flyingSpeed;
    public float swapSpeed;
    public float downMax;
    public float downSpeed;
    public float downAceleration;
    public float crossSpeed;
    public float unifySpeed;
    public float catchoutSpeed;
    public float timeanimexplode;
    public float timeanimgiftlanding;
    public int mPow;
    public bool priority;
    public bool isfish;
    /// <summary>
    /// Target of the current movement: a local position for falling, crossing, swapping, unifying
    /// and shuffle's return leg, but a world position during catch-out and shuffle's first leg,
    /// which move `transform.position`.
    /// </summary>
    protected Vector3 mDestinationPosition;
    /// <summary>
    /// One handler per State, indexed by the enum's int value. States given no handler, such as
    /// WAITEXPLODE and DISCONNECT, stay null, so Update does nothing for them.
    /// </summary>
    protected System.Action[] actions;
    protected BoardBehaviours BoardInstance;
    [HideInInspector]
    public bool reachShuffleDestination;
    [HideInInspector]
    public bool backToPositionAfterShuffle;
    /// <summary>
    /// Snapshot of id, column, row and power taken by `setSelfParam`, which `IsCandyPropertyChange`
    /// compares against.
    /// </summary>
    private CandyParam mCurrentParam;
    private CandyParam mComboParam;
    [HideInInspector]
    public SpineAnimationBehaviour mBlocker;
    /// <summary>
    /// Current fall speed. It starts at `downSpeed`, grows in `updateDownSpeed` up to `downMax`,
    /// and is reset to `downSpeed` whenever a fall or shuffle leg ends.
    /// </summary>
    private float speed;
    /// <summary>
    /// Shared timer: a start delay counting down in FLYING, an animation countdown in EXPLODE and
    /// SPECIALDISAPPEAR, and a 0-to-1 curve parameter counting up in CATCHOUT.
    /// </summary>
    protected float timecount;
    /// <summary>
    /// World-space y above which a flying candy is drawn fully transparent.
    /// </summary>
    private float visibleliney;
    protected CurvePath curvePath;
    public bool LogEnable;
    /// <summary>
    /// Guards `unblock` so the break animation and its coroutine start only once per block.
    /// </summary>
    private bool isUnblocking;
    protected int tempRow;
    /// <summary>
    /// Holds the running `WaitParticle` coroutine so CATCHOUT, which keeps running every frame
    /// while it waits, starts it only once.
    /// </summary>
    private Coroutine waitCoroutine = null;


    /// <summary>
    /// LANDING counts as settled, so the board can treat a candy as normal while its landing
    /// animation still plays. An attached ice cube must also be idle.
    /// </summary>
    public override bool IsInNormalState()
    {
        if (iceCube != null)
        {
            return (state == State.NORMAL || state == State.LANDING) && iceCube.IsInIdleState();
        }
        else
        {
            return state == State.NORMAL || state == State.LANDING;
        }

    }

    public override bool IsInWaitExplodeState()
    {
        return state == State.WAITEXPLODE;
    }
    public bool IsCandyPropertyChange()
    {
        // True once id, column, row or power differs from the snapshot in `mCurrentParam`. This
        // means `setSelfParam` must run first, or the comparison is against the default struct.
        if (mID != mCurrentParam.id || mCol != mCurrentParam.col || mRow != mCurrentParam.row || mPow != mCurrentParam.pow)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public bool IsCandyComboParamChange()
    {
        // Same comparison against the snapshot stored by `setComboParam`.
        if (mID != mComboParam.id || mCol != mComboParam.col || mRow != mComboParam.row || mPow != mComboParam.pow)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public string getCurrentSkin()
    {
        return currentSkin;
    }

    public string getState()
    {
        return state.ToString();
    }

    public virtual void hit()
    {
        // A candy already flying to a collector ignores further hits. Otherwise an ice cube
        // absorbs the hit, and baking mode uses its own collection path.
        if (state != State.CATCHOUT)
        {
            if (iceCube != null)
            {
                iceCube.GetHit();
            }
            else if (GameModel.Instance.currentMode == (int)GameMode.Type.BAKING)
            {
                bakingModeHit();
            }
            else
            {
                normalModeHit();
            }
        }
    }

    private void normalModeHit()
    {
        // A blocked candy only loses its blocker on this hit and is not collected.
        if (isBlock)
        {
            unblock();
        }
        else
        {
            EventDispatcher.Instance.PostEvent(EventID.OnCollectPiece, mID);

            // Pieces with power above 1 are handed to the board's `explodeCandy`. Others are
            // removed from the board list and animated off the board.
            if (mPow > 1)
            {
                BoardInstance.explodeCandy(this, mID, mCol, mRow);
            }
            else
            {
                // The candy leaves the board list before it animates away, so if that setup
                // throws, the catch returns it through `PoolController` without a second board
                // removal.
                BoardInstance.removeCandyFromList(this);

                try
                {
                    if (isfish)
                    {
                        normalCatchOut();
                    }
                    else
                    {
                        // A 50% coin flip picks the side a plain piece is knocked toward.
                        if (GameUtils.randomPercent(50))
                        {
                            knockouttoright();
                        }
                        else
                        {
                            knockouttoleft();
                        }
                    }
                }
                catch
                {
                    ReturnToPool(false);
                }
            }
        }
    }

    protected virtual void bakingModeHit()
    {
        if (isBlock)
        {
            unblock();
        }
        else
        {
            EventDispatcher.Instance.PostEvent(EventID.OnCollectPiece, mID);

            if (mPow > 1)
            {
                BoardInstance.explodeCandy(this, mID, mCol, mRow);
            }
            else
            {
                BoardInstance.removeCandyFromList(this);

                try
                {
                    // The collector target is looked up by `getCandyID`, so a fish asks for the
                    // FISH collector. A null result falls back to a random knockout.
                    var tranform = BoardInstance.GetDestinatonCollectTransform(getCandyID());
                    if (tranform != null)
                    {
                        bakingCatchOut(tranform);
                    }
                    else
                    {
                        if (GameUtils.randomPercent(50))
                        {
                            knockouttoright();
                        }
                        else
                        {
                            knockouttoleft();
                        }
                    }
                }
                catch
                {
                    ReturnToPool(false);
                }
            }
        }
    }

    public void cross(int col, int row, Vector3 crossposition)
    {
        // The board list is moved while `mCol` and `mRow` still hold the old cell, so this call
        // must come before they are overwritten.
        BoardInstance.updateObjectInList(mCol, mRow, col, row);
        mCol = col;
        mRow = row;
        mDestinationPosition = crossposition;
        switchState(State.CROSS);
    }

    protected virtual void switchState(State newstate)
    {
        // Every branch resets the animation before setting the new one. Loop flags differ: falling
        // movement loops, while gen/flying, landing and disappear play once.
        switch (newstate)
        {
            case State.FLYING:
                resetAnimation();
                setAnim("falling", false);
                break;
            case State.GEN:
                resetAnimation();
                setAnim("falling", false);
                break;
            case State.NORMAL:
                resetAnimation();
                setAnim("normal", true);
                break;
            case State.EXPLODE:
                resetAnimation();
                setAnim("disappear_normal", false);
                break;
            case State.SPECIALDISAPPEAR:
                resetAnimation();
                setAnim("disappear_special", false);
                break;
            case State.MOVEDOWN:
                resetAnimation();
                setAnim("falling", true);
                break;
            case State.CROSS:
                resetAnimation();
                setAnim("falling", true);
                break;
            case State.LANDING:
                resetAnimation();
                setAnim("landing", false);
                break;
            case State.CATCHOUT:
                resetAnimation();
                setAnim("fly", true);
                break;
            default:
                resetAnimation();
                setAnim("normal", true);
                break;
        }
        // The skin is reapplied after the animation change from `mPow` and `isfish`. The state is
        // assigned last, after the visuals are in place.
        resetSkin();
        state = newstate;
    }

    public void setSelfParam()
    {
        mCurrentParam = new CandyParam(mID, mCol, mRow, mPow);
    }

    public void setComboParam()
    {
        mComboParam = new CandyParam(mID, mCol, mRow, mPow);
    }

    public void swap(int col, int row, Vector3 swapposition)
    {
        // Unlike `cross` and `down`, this leaves the board list alone and sets the state directly,
        // so the current animation and skin carry over into SWAP.
        mCol = col;
        mRow = row;
        mDestinationPosition = swapposition;
        state = State.SWAP;
    }

    protected virtual void down(int col, int row, Vector3 downposition)
    {
        // As in `cross`, the board entry moves from the old cell to the new one before the fields
        // change.
        BoardInstance.updateObjectInList(mCol, mRow, col, row);
        mCol = col;
        mRow = row;
        mDestinationPosition = downposition;
        switchState(State.MOVEDOWN);
    }

    public override void waitExplode()
    {
        // WAITEXPLODE has no per-frame handler, so the candy stays still until another call
        // changes its state.
        state = State.WAITEXPLODE;
    }

    public void explode()
    {
        // The explode animation length becomes a countdown, and `updateExplodeState` pools the
        // candy once it goes negative.
        timecount = timeanimexplode;
        switchState(State.EXPLODE);
    }

    public void disappearSpecial()
    {
        timecount = timeanimexplode;
        switchState(State.SPECIALDISAPPEAR);
    }

    public void knockouttoright()
    {
        // Sorting order 100 draws the knocked-out piece above the board. Catch-outs use 102, above
        // that.
        changeSortingOrder(100);
        var force = Vector2.zero;
        // Each force component is drawn from 300 to 500, so the piece always flies upward and to
        // the right. `knockouttoleft` mirrors only x.
        force.x = UnityEngine.Random.Range(300f, 500f);
        force.y = UnityEngine.Random.Range(300f, 500f);
        knockout(force);
    }

    public void knockouttoleft()
    {
        changeSortingOrder(100);
        var force = Vector2.zero;
        force.x = -UnityEngine.Random.Range(300f, 500f);
        force.y = UnityEngine.Random.Range(300f, 500f);
        knockout(force);
    }

    private void knockout(Vector2 knockForce)
    {
        var rigidbody = GetComponent<Rigidbody2D>();
        // Turning the body non-kinematic hands the motion to the 2D physics, and the force pushes
        // it along. `updateKnockOutState` only waits for it to fall out of view.
        rigidbody.isKinematic = false;
        rigidbody.AddForce(knockForce);
        switchState(State.KNOCKOUT);
    }

    public void unify(Vector3 position)
    {
        mDestinationPosition = position;
        // Sets UNIFY without `switchState`, so the current animation keeps playing while the candy
        // slides to `position`.
        state = State.UNIFY;
    }

    public void waitunifyspecial()
    {
        // Plays the special disappear animation without `switchState`, then parks the candy in
        // WAITUNIFY, where it is hidden once the animation ends.
        resetAnimation();
        setAnim("disappear_special", false);
        resetSkin();
        state = State.WAITUNIFY;
    }

    public void waitunifynormal()
    {
        resetAnimation();
        setAnim("disappear_normal", false);
        resetSkin();
        state = State.WAITUNIFY;
    }

    public void reveal(int specialpow)
    {
        // Power is set before `switchState` so that its `resetSkin` picks the matching special
        // skin.
        mPow = specialpow;
        switchState(State.NORMAL);
        EventDispatcher.Instance.PostEvent(EventID.OnCreatePiece, mPow);
        UpdateSpecialItemMission(mID, mPow);
    }

    public virtual void normalCatchOut()
    {
        // A normal-mode catch always adds 1 to the reward, whatever the candy's id, while
        // `bakingCatchOut` passes `getCandyID`.
        BoardInstance.collectReward(1);
        changeSortingOrder(102);
        mDestinationPosition = GameInstanceBehaviour.Instance.fishTransform.position;
        // `timecount` restarts at 0 because CATCHOUT uses it as the curve parameter, which runs to
        // 1.
        timecount = 0;
        curvePath.setPoint2(transform.position, mDestinationPosition);
        var particle = GetComponentInChildren<ParticleSystem>();
        SetParticleColor(particle);
        particle.Play();
        switchState(State.CATCHOUT);
    }

    private void SetParticleColor(ParticleSystem particle)
    {
        var mainModule = particle.main;

        // Colours the trail by candy id. Ids matching none of the listed types, including -1 for a
        // colour bomb, get white.
        switch (mID)
        {
            case (int)CandyType.BLUE:
                mainModule.startColor = new ParticleSystem.MinMaxGradient(GameUtils.ConvertHexToColor("00c0ff"));
                break;
            case (int)CandyType.GREEN:
                mainModule.startColor = new ParticleSystem.MinMaxGradient(GameUtils.ConvertHexToColor("00e201"));
                break;
            case (int)CandyType.ORANGE:
                mainModule.startColor = new ParticleSystem.MinMaxGradient(GameUtils.ConvertHexToColor("ff7500"));
                break;
            case (int)CandyType.RED:
                mainModule.startColor = new ParticleSystem.MinMaxGradient(GameUtils.ConvertHexToColor("fd2d56"));
                break;
            case (int)CandyType.PINK:
                mainModule.startColor = new ParticleSystem.MinMaxGradient(GameUtils.ConvertHexToColor("ffa6b8"));
                break;
            case (int)CandyType.YELLOW:
                mainModule.startColor = new ParticleSystem.MinMaxGradient(GameUtils.ConvertHexToColor("ffce00"));
                break;
            default:
                mainModule.startColor = new ParticleSystem.MinMaxGradient(Color.white);
                break;
        }
    }

    public virtual int getCandyID()
    {
        // A fish reports the FISH type whatever its colour id, so reward and collector lookups
        // treat all fish alike.
        if (isfish)
        {
            return (int)CandyType.FISH;
        }
        else
        {
            return mID;
        }
    }

    public virtual void bakingCatchOut(Transform desTransform)
    {
        BoardInstance.collectReward(getCandyID());
        changeSortingOrder(102);
        mDestinationPosition = desTransform.position;
        timecount = 0;
        curvePath.setPoint(transform.position, mDestinationPosition);
        var particle = GetComponentInChildren<ParticleSystem>();
        SetParticleColor(particle);
        particle.Play();
        switchState(State.CATCHOUT);
    }


    public override void hint(string animname)
    {
        // Plays the given animation in a loop without changing `state`, so movement and collection
        // logic continue unaffected.
        resetAnimation();
        setAnim(animname, true);
        resetSkin();
    }

    public override void normalize()
    {
        // The skin is reapplied last, because `resetSkin` also restores the setup pose after the
        // animation change.
        setAnim("normal", true);
        resetAnimation();
        resetSkin();
    }

    public void shuffle(int newcol, int newrow, Vector3 des)
    {
        // First leg of a shuffle: the candy moves in world space to `des` and sets
        // `reachShuffleDestination`, then waits until `backToPosition` supplies its local cell
        // position.
        mDestinationPosition = des;
        mCol = newcol;
        mRow = newrow;
        reachShuffleDestination = false;
        backToPositionAfterShuffle = false;
        state = State.SHUFFLE;
    }

    public void backToPosition(Vector3 localposition)
    {
        mDestinationPosition = localposition;
        // Flags the second shuffle leg, which `updateShuffleState` runs in local space once the
        // first leg has arrived, ending in NORMAL.
        backToPositionAfterShuffle = true;
        state = State.SHUFFLE;
    }

    public void block(SpineAnimationBehaviour bento)
    {
        // While `isBlock` is true, `updateNormalState` will not let the candy fall.
        isBlock = true;
        isUnblocking = false;
        mBlocker = bento;
    }

    public void unblock()
    {
        // A candy still inside an ice cube cannot lose its blocker.
        if (isUnblocking || iceCube != null)
        {
            return;
        }
        isUnblocking = true;
        Singleton<SoundController>.Instance.playSound((int)SoundBase.SoundID.Sfx_gameboard_bentomox);
        mBlocker.setAnim("Bento_break", false);
        // `isBlock` stays true until the break animation finishes in `destroyBlockAnimProcess`, so
        // the candy stays put until its blocker is gone.
        StartCoroutine(destroyBlockAnimProcess(mBlocker));
        BoardBehaviours.Instance.removeBoardObjectFromCross(this);
    }

    private IEnumerator destroyBlockAnimProcess(SpineAnimationBehaviour blocker)
    {
        // Waits frame by frame for the break animation to end. If the blocker is destroyed
        // elsewhere, the loop ends at once.
        while (blocker != null && blocker.IsEndOfAnimation() == false)
        {
            yield return null;
        }

        isBlock = false;

        if (blocker != null)
        {
            Destroy(blocker.gameObject);
        }
    }

    protected void updateDownSpeed()
    {
        // Speed grows by `downAceleration` times the frame time until it reaches `downMax`. For
        // example, with speed 5, acceleration 20 and a 0.02 s frame, the next speed is 5.4.
        // Because the clamp happens on the following call, one step can overshoot `downMax`.
        if (speed < downMax)
        {
            speed += downAceleration * Time.smoothDeltaTime;
        }
        else
        {
            speed = downMax;
        }
    }

    public void setSkinName(string skin)
    {
        currentSkin = skin;
    }

    public virtual void setPowerCandy(int type)
    {
        // A colour bomb gets id -1, so it no longer matches any colour type, and it uses the fixed
        // skin "colorbomb". The other special types add a suffix to `currentSkin`.
        mPow = type;
        if (type == GameConsts.DEFAULT_CANDY_SPECIAL_SPHERE)
        {
            mID = -1;
            setSkin("colorbomb");
        }
        else if (type == GameConsts.DEFAULT_CANDY_SPECIAL_SQUARE)
        {
            setSkin(currentSkin + "_cov");
        }
        else if (type == GameConsts.DEFAULT_CANDY_SPECIAL_LINE_LEFTRIGHT)
        {
            setSkin(currentSkin + "_hor");
        }
        else if (type == GameConsts.DEFAULT_CANDY_SPECIAL_LINE_TOPDOWN)
        {
            setSkin(currentSkin + "_ver");
        }

        skeletonAnimation.Skeleton.SetToSetupPose();
        // Maps power to a tutorial image index: 2 for sphere, 1 for square, 0 for either line.
        // Unlike `resetSkin`, this passes -1 on as well when no type matches.
        int indexaction = -1;
        if (type == GameConsts.DEFAULT_CANDY_SPECIAL_SPHERE)
        {
            indexaction = 2;
        }
        else if (type == GameConsts.DEFAULT_CANDY_SPECIAL_SQUARE)
        {
            indexaction = 1;
        }
        else if (type == GameConsts.DEFAULT_CANDY_SPECIAL_LINE_LEFTRIGHT || type == GameConsts.DEFAULT_CANDY_SPECIAL_LINE_TOPDOWN)
        {
            indexaction = 0;
        }
        GameModel.ReCheckTimesShowImageTutorial(indexaction);
    }

    public virtual void resetSkin()
    {
        // Skin priority: special powers first, then the fish variant, then the plain skin. A fish
        // that is also special shows only the special skin.
        if (mPow == GameConsts.DEFAULT_CANDY_SPECIAL_SPHERE)
        {
            setSkin("colorbomb");
        }
        else if (mPow == GameConsts.DEFAULT_CANDY_SPECIAL_SQUARE)
        {
            setSkin(currentSkin + "_cov");
        }
        else if (mPow == GameConsts.DEFAULT_CANDY_SPECIAL_LINE_LEFTRIGHT)
        {
            setSkin(currentSkin + "_hor");
        }
        else if (mPow == GameConsts.DEFAULT_CANDY_SPECIAL_LINE_TOPDOWN)
        {
            setSkin(currentSkin + "_ver");
        }
        else if (isfish)
        {
            setSkin(currentSkin + "_fish");
        }
        else
        {
            setSkin(currentSkin);
        }
        skeletonAnimation.Skeleton.SetToSetupPose();
        int indexaction = -1;
        if (mPow == GameConsts.DEFAULT_CANDY_SPECIAL_SPHERE)
        {
            indexaction = 2;
        }
        else if (mPow == GameConsts.DEFAULT_CANDY_SPECIAL_SQUARE)
        {
            indexaction = 1;
        }
        else if (mPow == GameConsts.DEFAULT_CANDY_SPECIAL_LINE_LEFTRIGHT || mPow == GameConsts.DEFAULT_CANDY_SPECIAL_LINE_TOPDOWN)
        {
            indexaction = 0;
        }
        // Only special pieces recheck the tutorial image here.
        if (indexaction != -1)
        {
            GameModel.ReCheckTimesShowImageTutorial(indexaction);
        }
    }

    protected virtual void InitAction()
    {
        // Each state's handler is stored at its int value. Members without a case keep a null
        // slot.
        var states = System.Enum.GetValues(typeof(State));
        actions = new System.Action[states.Length];
        foreach (State s in states)
        {
            switch (s)
            {
                case State.FLYING:
                    actions[(int)s] = updateFlyingState;
                    break;
                case State.GEN:
                    actions[(int)s] = updateGenState;
                    break;
                case State.NORMAL:
                    actions[(int)s] = updateNormalState;
                    break;
                case State.MOVEDOWN:
                    actions[(int)s] = updateMoveDownState;
                    break;
                case State.LANDING:
                    actions[(int)s] = updateLandingState;
                    break;
                case State.CROSS:
                    actions[(int)s] = updateCrossState;
                    break;
                case State.SWAP:
                    actions[(int)s] = updateSwapState;
                    break;
                case State.EXPLODE:
                    actions[(int)s] = updateExplodeState;
                    break;
                case State.SPECIALDISAPPEAR:
                    actions[(int)s] = updateDisappearSpecialState;
                    break;
                case State.UNIFY:
                    actions[(int)s] = updateUnifyState;
                    break;
                case State.WAITUNIFY:
                    actions[(int)s] = updateWaitUnifyState;
                    break;
                case State.KNOCKOUT:
                    actions[(int)s] = updateKnockOutState;
                    break;
                case State.CATCHOUT:
                    actions[(int)s] = updateCatchOutState;
                    break;
                case State.SHUFFLE:
                    actions[(int)s] = updateShuffleState;
                    break;
            }
        }
    }
    protected virtual void Init(int id, int col, int row, string skin)
    {

        // One-time setup runs only while `isInited` is false. The per-spawn fields below reset on
        // every call, so a recycled instance starts plain: power 0, not blocked, not a fish, at
        // base fall speed.
        if (isInited == false)
        {
            base.Init();
            InitAction();
            BoardInstance = BoardBehaviours.Instance;
            curvePath = new CurvePath();
        }

        mID = id;
        mCol = col;
        mRow = row;
        mPow = 0;
        priority = false;
        isBlock = false;
        isfish = false;
        currentSkin = skin;
        speed = downSpeed;
        reachShuffleDestination = false;
    }

    public void InitGen(int id, int col, int row, string skin, Vector3 candyposition, bool fish)
    {
        Init(id, col, row, skin);
        // `isfish` is set after `Init`, which clears it, and before `switchState`, whose
        // `resetSkin` reads it for the "_fish" skin.
        isfish = fish;
        mDestinationPosition = candyposition;
        switchState(State.GEN);
    }

    public void InitNormal(int id, int col, int row, string skin, bool fish)
    {
        Init(id, col, row, skin);
        isfish = fish;
        switchState(State.NORMAL);
    }

    public void InitFLying(int id, int col, int row, string skin, Vector3 candyposition, float timedelay, float liney)
    {
        Init(id, col, row, skin);
        mDestinationPosition = candyposition;
        // `timedelay` is the wait before the flight starts, counted down in `updateFlyingState`.
        // `liney` is the world y below which the candy becomes visible.
        timecount = timedelay;
        visibleliney = liney;
        switchState(State.FLYING);
    }

    protected virtual void Update()
    {
        if (isPauseGame == false)
        {
            // `actions` exists only after `Init` has run. Null handlers make states without
            // behaviour do nothing.
            actions[(int)state]?.Invoke();
        }
    }

    private void updateFlyingState()
    {
        timecount -= Time.deltaTime;
        if (timecount <= 0)
        {
            // Compares world y against the visibility line while the movement below runs in local
            // space. Alpha is set every frame, so the candy appears as soon as it crosses the
            // line.
            if (transform.position.y > visibleliney)
            {
                setAlpha(0);
            }
            else
            {
                setAlpha(1);
            }
            // `MoveTowards` returns the target exactly once within one step, so this equality test
            // does end the flight.
            if (transform.localPosition != mDestinationPosition)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, mDestinationPosition, flyingSpeed * Time.smoothDeltaTime);
            }
            else
            {
                switchState(State.LANDING);
            }
        }
    }

    private int getAvailableRowBelow(int belowcol, int belowrow)
    {
        // Searches down one column, skipping hole cells. It returns the first non-hole row if that
        // row is empty, -1 if a candy is there, and -2 if holes reach the bottom row. Example with
        // 9 rows: from row 3, row 4 is a hole and row 5 is empty, so it returns 5.
        if (BoardInstance.IsBoardHaveHoleAtColRow(belowcol, belowrow))
        {
            if (belowrow >= BoardInstance.boardRow - 1)
            {
                return -2;
            }

            return getAvailableRowBelow(belowcol, belowrow + 1);
        }
        else
        {
            if (BoardInstance.IsCandyNullAtColRow(belowcol, belowrow))
            {
                return belowrow;
            }
            else
            {
                return -1;
            }
        }

    }

    private int getRowCandyCanMoveDown()
    {
        // -2 marks the bottom row, where no fall is possible. Callers only act on results above
        // -1.
        if (mRow == BoardInstance.boardRow - 1)
        {
            return -2;
        }

        return getAvailableRowBelow(mCol, mRow + 1);
    }

    private void updateGenState()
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
        // Runs the fall check while still dropping into place, so a candy whose cell below empties
        // switches straight to MOVEDOWN toward the lower cell.
        updateNormalState();
        // A candy below the negated orthographic half-height in world space is pooled and removed
        // from the board.
        if (transform.position.y < -Camera.main.orthographicSize)
        {
            ReturnToPool(true);
        }
    }
    protected virtual void updateNormalState()
    {
        // Blocked candies never fall. Otherwise, free space below starts a fall to the lowest
        // reachable cell from `getRowCandyCanMoveDown`.
        if (isBlock == false)
        {
            tempRow = getRowCandyCanMoveDown();
            if (tempRow > -1)
            {
                down(mCol, tempRow, BoardInstance.getBoardPositionWithColRow(mCol, tempRow));
            }
        }
    }

    private void updateMoveDownState()
    {
        if (transform.localPosition != mDestinationPosition)
        {
            updateDownSpeed();
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, mDestinationPosition, speed * Time.smoothDeltaTime);
        }
        else
        {
            // On arrival a drop sound plays. The candy keeps falling if more space has opened
            // below, or else resets its speed and lands.
            Singleton<SoundController>.Instance.playSoundCandyDrop();
            tempRow = getRowCandyCanMoveDown();
            if (tempRow > -1)
            {
                down(mCol, tempRow, BoardInstance.getBoardPositionWithColRow(mCol, tempRow));
            }
            else
            {
                speed = downSpeed;
                switchState(State.LANDING);
                // Returning here skips the fall recheck and off-screen test in the frame the candy
                // lands.
                return;
            }
        }
        updateNormalState();
        if (transform.position.y < -Camera.main.orthographicSize)
        {
            ReturnToPool(true);
        }
    }

    private void updateLandingState()
    {
        // The candy stays in LANDING until its one-shot landing animation ends, but it can still
        // start a new fall meanwhile.
        if (IsEndOfAnimation())
        {
            switchState(State.NORMAL);
        }
        updateNormalState();
    }

    private void updateCrossState()
    {
        if (transform.localPosition != mDestinationPosition)
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, mDestinationPosition, crossSpeed * Time.smoothDeltaTime);
        }
        else
        {
            Singleton<SoundController>.Instance.playSoundCandyDrop();
            switchState(State.NORMAL);
        }
    }

    private void updateSwapState()
    {
        if (transform.localPosition != mDestinationPosition)
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, mDestinationPosition, swapSpeed * Time.smoothDeltaTime);
        }
        else
        {
            switchState(State.NORMAL);
        }
    }

    private void updateExplodeState()
    {
        timecount -= Time.deltaTime;
        if (timecount < 0)
        {
            // DISCONNECT has no handler, so nothing runs for the candy after the pool takes it.
            state = State.DISCONNECT;
            ReturnToPool(true);
        }
    }

    private void updateDisappearSpecialState()
    {
        timecount -= Time.deltaTime;
        if (timecount < 0)
        {
            state = State.DISCONNECT;
            ReturnToPool(true);
        }
    }

    private void updateUnifyState()
    {
        // The move comes before the arrival test, so the candy is pooled in the same frame it
        // reaches the target.
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, mDestinationPosition, unifySpeed * Time.smoothDeltaTime);
        if (transform.localPosition == mDestinationPosition)
        {
            state = State.DISCONNECT;
            ReturnToPool(true);
        }
    }

    private void updateWaitUnifyState()
    {
        // Hides the candy once the disappear animation ends. The state itself never changes here.
        if (IsEndOfAnimation())
        {
            setAlpha(0);
        }
    }

    private void updateKnockOutState()
    {
        timecount -= Time.smoothDeltaTime;
        if (timecount < 0)
        {
            // After the timer runs out, it waits until the piece falls below the view, then
            // restores sorting order and kinematic mode so the pooled instance comes back without
            // physics.
            if (transform.position.y < -Camera.main.orthographicSize)
            {
                changeSortingOrder(0);
                GetComponent<Rigidbody2D>().isKinematic = true;
                ReturnToPool(false);
            }
        }
    }

    protected virtual void updateCatchOutState()
    {
        // `timecount` advances by frame time as the curve parameter, so the flight lasts about one
        // second.
        timecount += Time.smoothDeltaTime;
        if (timecount >= 1)
        {
            changeSortingOrder(0);
            BoardInstance.updateRewardText();

            if (waitCoroutine == null)
            {
                // The state stays CATCHOUT while the coroutine waits, so without this guard a new
                // coroutine would start every frame.
                waitCoroutine = StartCoroutine(WaitParticle());
            }

        }
        else
        {
            var desiredLocation = curvePath.CalculateBezierPoint(timecount);
            if (GameModel.Instance.currentMode != (int)GameMode.Type.BAKING)
            {
                // Rotates the piece to face its direction of travel, offset so its local up points
                // along the motion. For example, moving straight up gives 90° − 90 = 0, no
                // rotation.
                Vector3 diff = desiredLocation - transform.position;
                float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
                transform.localRotation = Quaternion.Euler(0f, 0f, angle - 90);
            }
            transform.position = desiredLocation;
        }
    }

    protected virtual void ReturnToPool(bool isRemoveFromBoard)
    {
        if (isRemoveFromBoard)
        {
            // True removes the candy through the board. False hands it straight to
            // `PoolController`, for candies already taken off the board list.
            BoardInstance.returnToPool(this);
        }
        else
        {
            PoolController.Instance.returnToPool(this);
        }
    }
    private IEnumerator WaitParticle()
    {
        // Hides the mesh and stops the trail for half a second, then shows the mesh again before
        // pooling so the reused instance is visible. Clearing `waitCoroutine` lets the next
        // catch-out start a new wait.
        transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        GetComponent<MeshRenderer>().enabled = false;
        var particle = GetComponentInChildren<ParticleSystem>();
        particle.Stop();

        yield return new WaitForSeconds(0.5f);

        GetComponent<MeshRenderer>().enabled = true;
        waitCoroutine = null;
        ReturnToPool(false);
    }

    private void updateShuffleState()
    {
        // Speed is reset between the two legs, so each leg accelerates from `downSpeed`.
        if (!reachShuffleDestination)
        {
            updateDownSpeed();
            transform.position = Vector3.MoveTowards(transform.position, mDestinationPosition, speed * Time.smoothDeltaTime);
            if (transform.position == mDestinationPosition)
            {
                speed = downSpeed;
                reachShuffleDestination = true;
            }
        }
        else if (backToPositionAfterShuffle)
        {
            updateDownSpeed();
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, mDestinationPosition, speed * Time.smoothDeltaTime);
            if (transform.localPosition == mDestinationPosition)
            {
                speed = downSpeed;
                // NORMAL is set directly, without `switchState`, so the current animation carries
                // on.
                state = State.NORMAL;
            }
        }
    }

    /// <summary>
    /// The parameters share their names with the fields. `reveal` passes the fields' own values.
    /// </summary>
    private void UpdateSpecialItemMission(int mID, int mPow)
    {
        if (GameModel.Instance.currentMode == (int)GameMode.Type.BAKING)
        {
            return;
        }
        // The key is "id.pow", for example ID 2 with power 3 gives "2.3". Plain pieces (power 0)
        // and baking mode post nothing.
        if (mPow > 0)
            EventDispatcher.Instance.PostEvent(EventID.OnCollect, mID + "." + mPow);
    }
}
