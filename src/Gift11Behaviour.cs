/*
 * A one-cell gift drop that falls, lands and, when freed, collects its reward and flies along a
 * curve to `gift1Transform` before destroying itself. `switchState` pairs each state's animation
 * with a matching skin suffix. The table built by `InitAction` maps each state to its per-frame
 * update method. `free` clears the board cell and the gift list before starting the catch-out
 * flight.
 */
using DG.Tweening;
using UnityEngine;

public class Gift11Behaviour : DropBehaviour
{
	private CurvePath curvePath;
	private float timeCount;
	private bool isFirstLanding;

	protected override void free()
	{
        // The cast requires the current board to be a `BoardGiftBehaviour`.
        var board = (BoardGiftBehaviour)BoardInstance;
        board.collectReward(mID);
        board.setObjectInList(null, mCol, mRow);
        board.removeGiftFromList(this);
		GameInstanceBehaviour.Instance.switchToRunState();
		catchOut(GameInstanceBehaviour.Instance.gift1Transform.position);
	}

	protected override void switchState(State newstate)
	{
		switch (newstate)
		{
			case State.GEN:
				setAnim("gift_fall", true, 0);
				// Suffixes are appended to `currentSkin`, which holds the base skin from `Init`,
				// so repeated switches do not stack suffixes.
				setSkin(currentSkin + "_fall");
				resetAnimation();
				break;
			case State.NORMAL:
				setAnim("gift_idle", true, 0);
				setSkin(currentSkin + "_idle");
				resetAnimation();
				break;
			case State.MOVEDOWN:
				setAnim("gift_fall", true, 0);
				setSkin(currentSkin + "_fall");
				resetAnimation();
				break;
			case State.LANDING:
				// `isFirstLanding` is set true only in `InitGen`, so the special landing plays
				// once per generated gift.
				if (isFirstLanding)
				{
					setAnim("gift_landing_first", false, 0);
					setSkin(currentSkin + "_landing_first");
					isFirstLanding = false;
				}
				else
				{
					setAnim("gift_landing", false, 0);
					setSkin(currentSkin + "_landing");
				}

				resetAnimation();
				break;
		}
		
		// States without a case, such as `CATCHOUT`, change only the state value.
		state = newstate;
	}

	// Parabols path
	private void catchOut(Vector3 des)
	{
		Singleton<SoundController>.Instance.playSound((int)SoundFields.IDs.POP);

        var board = (BoardGiftBehaviour)BoardInstance;
        board.giftCatchOutList.Add(gameObject);

		changeSortingOrder(102);

		curvePath = new CurvePath();
		curvePath.setPoint(transform.position, des);
		// `timeCount` runs the Bezier parameter from 0 at the start to 1 at the destination.
		timeCount = 0;

		switchState(State.CATCHOUT);
	}
	
	protected override void InitAction()
    {
        var values = System.Enum.GetValues(typeof(State));
        // Indexing by `(int)s` needs the enum values to run from 0 to count − 1. States without a
        // case keep a null entry.
        actions = new System.Action[values.Length];

        foreach (State s in values)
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
                case State.CATCHOUT:
                    actions[(int)s] = updateCatchOutState;
                    break;
            }
        }
    }
	protected override void Init(int id, int col, int row, string skin)
	{
		// Component, action-table and trail setup run only while `isInited` is false. The fields
		// below are reset on every call.
		if (!isInited)
		{
            base.Init();

            InitAction();
            BoardInstance = BoardBehaviours.Instance;

			var trail = GetComponent<TrailRenderer>();
			trail.sortingLayerName = "candy";
			trail.sortingOrder = 101;
			trail.materials = new[] { GameInstanceBehaviour.Instance.giftMaterialList[0] };
		}

		isCollectable = true;

		mID = id;
		mCol = col;
		mRow = row;
		currentSkin = skin;

		speed = downSpeed;
	}

	public override void InitGen(int id, int col, int row, string skin, Vector3 position)
	{
		Init(id, col, row, skin);

		mDestinationPosition = position;
		isFirstLanding = true;
		switchState(State.GEN);
	}

	protected virtual void updateCatchOutState()
	{
		// Flight speed grows by 0.5 per second, so the gift accelerates until `timeCount` reaches
		// 1.
		CatchOutSpeed += 0.5f * Time.smoothDeltaTime;
		timeCount += CatchOutSpeed * Time.smoothDeltaTime;
		transform.position = curvePath.CalculateBezierPoint(timeCount);
		if (timeCount >= 1)
		{
			UpdateMission(mID);
			Singleton<SoundController>.Instance.playSound((int)SoundFields.IDs.REWARDCOLLECT);
			BoardInstance.updateRewardText();
			Destroy(gameObject);
		}
	}

	private void UpdateMission(int mId)
    {
        // The payload is the id followed by ".0", for example id 2 gives "2.0".
        EventDispatcher.Instance.PostEvent(EventID.OnCollect, mId + ".0");
    }
}
