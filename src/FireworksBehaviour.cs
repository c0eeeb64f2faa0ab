/*
 * A firework candy that, when hit or caught out, plays an activation animation, picks board
 * targets by mode-specific priority and flies along a curved tween to strike them. A pack firework
 * creates three inactive child fireworks when it is set up. After its own animation it reveals one
 * child per chosen target and returns itself to the pool. Each firework is added to
 * `GameInstanceBehaviour.Instance.FireworksFlying` at launch and removed when its tween completes.
 * The board's `numOfFireworks` is raised in `initFireworks`, and `removeFireworks` is called on
 * activation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class FireworksBehaviour : CandyBehaviour, IHitable, IDownable, ISwapable, ICrossable
{
	/// <summary>
	/// Selects the pack skin, three targets instead of one, and the child-launch path in
	/// `activate`.
	/// </summary>
	public bool IsPack;
	List<FireworksBehaviour> childFireworks;

	/// <summary>
	/// Passed to `DOPath` in the duration slot, but `SetSpeedBased` turns it into units per second.
	/// </summary>
	private int MoveSpeed = 15;

	public override void hit()
	{
		// A firework already caught out ignores further hits, so it cannot activate twice.
		// Otherwise an ice cube takes the hit first, then the block layer, and only a bare
		// firework activates.
		if (state != State.CATCHOUT)
		{
			if (iceCube != null)
			{
				iceCube.GetHit();			
			}
			else if (isBlock)
			{
				unblock();
			}

			else
			{
				activate();
			}
		}
	}

	public override void bakingCatchOut(Transform desTransform)
	{
		activate();
	}

	public override void normalCatchOut()
	{
		activate();
	}

	public void initFireworks(int id, int col, int row, bool isPack, float startY)
	{
		// `float.MinValue` marks a firework placed directly in its cell, which starts in `NORMAL`.
		// Any other value spawns it at the cell's board position in `GEN` state.
		if (startY > float.MinValue)
		{
			InitGen(id, col, row, getSkin(id, isPack), BoardBehaviours.Instance.getBoardPositionWithColRow(col, row), false);
		}
		else
		{
			Init(id, col, row, getSkin(id, isPack));
		}

		IsPack = isPack;
		if (isPack)
		{
			// The children share the pack's id and cell and wait inactive. The count of 3 must
			// match the pack branch of GetRandomTargets; WaitToFireChild fires one per target found.
			childFireworks = new List<FireworksBehaviour>();

			// Generate 3 child fireworks
			var original = Resources.Load("prefabs/puzzle/fireworks");
			for (int i = 0; i < 3; i++)
			{				
				var go = Instantiate(original) as GameObject;
				// `SetParent` keeps the world transform by default, so the local scale is reset to
				// one afterwards.
				go.transform.SetParent(BoardInstance.transform);
				go.transform.localScale = Vector3.one;

				var script = go.GetComponent<FireworksBehaviour>();
				script.InitChildFireworks(mID, mCol, mRow, transform.position);

				childFireworks.Add(script);
			}
		}

		// Paired with the `removeFireworks` call in `activate`.
		BoardInstance.numOfFireworks++;
        if (startY > float.MinValue)
		{
        	switchState(State.GEN);
		}
		else
		{
			switchState(State.NORMAL);
		}
	}

	public void InitChildFireworks(int id, int col, int row, Vector3 position)
	{
		Init(id, col, row, getSkin(id, false));
		transform.position = position;
		gameObject.SetActive(false);
	}

	protected override void updateCatchOutState()
	{
        //Direct catchout doesn't have speed --> Update = nothing
	}

	void activate()
	{
		switchState(State.WAITEXPLODE);
		Singleton<SoundController>.Instance.playSound((int)SoundFields.IDs.FIREWORKACTIVE);

		// Targets are chosen once, at activation, after the state has already left `NORMAL`.
		var targets = GetRandomTargets();

		if (IsPack)
		{
			setAnim("fireworkspack_activated", false, 0);
			StartCoroutine(WaitToFireChild(targets));
		}
		else
		{
			// Only the single firework is turned 90 degrees for its activation animation.
			transform.localRotation = Quaternion.Euler(0, 0, 90);
			setAnim("fireworks_activated2", false, 0);
			// An empty target list passes null, which `WaitToFire` treats as having nothing to
			// hit.
			StartCoroutine(WaitToFire(targets.Count > 0 ? targets[0] : null));
		}

		BoardInstance.removeFireworks();
	}

	IEnumerator WaitToFireChild(List<BoardObject> targets)
	{
		yield return new WaitUntil(() => IsEndOfAnimation());

		// The state is set directly rather than through `switchState`, so later `hit` calls are
		// ignored.
		state = State.CATCHOUT;
		BoardInstance.removeCandyFromList(this);
		GetComponent<MeshRenderer>().enabled = false;

		// A sparse board may give fewer than three targets; the children without one stay hidden.
		for (var i = 0; i < targets.Count; i++)
		{
			// Children are moved to the pack's current position, since the pack may have moved
			// since initialisation.
			childFireworks[i].transform.position = transform.position;
			childFireworks[i].gameObject.SetActive(true);
			childFireworks[i].switchState(State.WAITEXPLODE);
			childFireworks[i].FlyToTarget(targets[i]);

			GameInstanceBehaviour.Instance.FireworksFlying.Add(childFireworks[i]);
		}

		// The pack's renderer is already hidden, and the launched children carry on without it.
		ReturnToPool(false);
	}

	IEnumerator WaitToFire(BoardObject target)
	{
		yield return new WaitUntil(() => IsEndOfAnimation());

		state = State.CATCHOUT;
		BoardInstance.removeCandyFromList(this);
		// With nothing to hit, the firework only goes back to the pool.
		if (target == null)
		{
			ReturnToPool(false);
			yield break;
		}
		GameInstanceBehaviour.Instance.FireworksFlying.Add(this);

		FlyToTarget(target);
	}

	void FlyToTarget(BoardObject target)
	{
		setAnim("fireworks_fly2", true, 0);
		changeSortingOrder(1000);

		// The target position is read once; the tween ends at that spot even if the target moves,
		// yet the hit still goes to the target object.
		Vector3 targetPos = target.transform.position;

		// Four path points, CatmullRom interpolation with resolution 10 and `SetLookAt` make the
		// firework face along its arc.
		transform.DOPath(GetPathToTarget(transform.position, targetPos), MoveSpeed, PathType.CatmullRom, PathMode.TopDown2D, 10)
         .SetSpeedBased()
         .SetLookAt(0.01f)
         .SetEase(Ease.Flash)
         .OnComplete(()=>
         {
 			setAnim("fireworks_explosion", false, 0);

         	GameInstanceBehaviour.Instance.FireworksFlying.Remove(this);

         	Singleton<SoundController>.Instance.playSound((int)SoundFields.IDs.FIREWORKICE);

         	// The target must carry an `IHitable` component.
         	target.GetComponent<IHitable>().hit();

            // Hit the jelly tile under the target
            if (GameModel.Instance.currentMode == (int)GameMode.Type.BAKING 
                && GameModel.Instance.BakingConfig.ChocolateCat != null
                && target.GetType() == typeof(CandyBehaviour) 
                && !target.isBlock)
            {
                // Only the exact `CandyBehaviour` type qualifies, not subclasses, and only in
                // baking mode with a `ChocolateCat` configured.
                var tile = BoardInstance.getTileScriptWithColRow(target.mCol, target.mRow);
                if (tile != null && tile.HasJelly)
                {
                    tile.hit();
                }
            }

         	GameInstanceBehaviour.Instance.switchToRunState();
         	// The firework returns to the pool after the explosion animation ends.
         	StartCoroutine(WaitToDestroy());
        });
	}

	/// <summary>
	/// Builds a climb, peak and descent before the target. For pos (0,0) and target (5,1):
	/// distanceX = |0 − 5 − 0.5| = 5.5 and point1Y = 1. The points are (0,3), (2.75,5), (5.5,3),
	/// ending at (5,1).
	/// </summary>
	Vector3[] GetPathToTarget(Vector3 pos, Vector3 target)
	{
		Vector3[] points = new Vector3[4];
		float distanceX = Mathf.Abs(pos.x - target.x - 0.5f); // 0.5f is width of item
		float point1Y = pos.y;
		if (target.y > pos.y)
		{
			point1Y = target.y;
		}

		// The arc spans at least 3 units. For pos (2,4) and target (2,0), distanceX is 0.5, raised
		// to 3. The points become (2,6), (3.5,8), (5,6), then (2,0), arcing right because `pos.x`
		// is not greater than `target.x`.
		if (distanceX < 3)
		{
			distanceX = 3;
		}

		if (pos.x > target.x)
		{
			points[0] = new Vector3(pos.x, point1Y + 2);
			points[1] = new Vector3(points[0].x - distanceX/2, points[0].y + 2);
			points[2] = new Vector3(points[1].x - distanceX/2, points[0].y);
		}
		else
		{
			points[0] = new Vector3(pos.x, point1Y + 2);
			points[1] = new Vector3(points[0].x + distanceX/2, points[0].y + 2);
			points[2] = new Vector3(points[1].x + distanceX/2, points[0].y);
		}
		points[3] = target;

		return points;
	}

	protected override void ReturnToPool(bool isRemoveFromBoard)
	{
		if (isRemoveFromBoard)
		{
			BoardInstance.removeCandyFromList(this);
		}

		PoolController.Instance.returnToPool(this);
	}

	IEnumerator WaitToDestroy()
	{
		yield return new WaitUntil(() => IsEndOfAnimation());
		ReturnToPool(false);
	}

	/// <summary>
	/// Scans every cell column by column and skips empty cells or objects not in normal state. Each
	/// candidate goes into one of three priority lists for the current mode. Modes outside the four
	/// cases add nothing, so no target is found.
	/// </summary>
	List<BoardObject> GetRandomTargets()
	{
		List<BoardObject> targets = new List<BoardObject>();

		List<BoardObject> targetPriorityOne = new List<BoardObject>();
		List<BoardObject> targetPriorityTwo = new List<BoardObject>();
		List<BoardObject> targetPriorityThree = new List<BoardObject>();

		for (int col = 0; col < BoardInstance.boardColumn; col++)
		{
			for (int row = 0; row < BoardInstance.boardRow; row++)
			{				
				var obj = BoardInstance.getBoardObjectWithColRow(col, row);

				if (obj == null || !obj.IsInNormalState()) continue;

				switch (GameModel.Instance.currentMode)
				{
					case (int)GameMode.Type.CLASSIC:
						// Exact type match, so only plain candies flagged `isfish` count.
						if (obj.GetType() == typeof(CandyBehaviour) && obj.GetComponent<CandyBehaviour>().isfish)
						{
							targetPriorityOne.Add(obj);
						}
						else if (obj.isBlock && obj.GetType() != typeof(MetalBehaviour))
						{
							targetPriorityTwo.Add(obj);
						}
						else
						{
							targetPriorityThree.Add(obj);
						}
						break;
					case (int)GameMode.Type.LOCKET:
						if (obj.GetType() == typeof(Locket11Behaviour)
                        || obj.GetType() == typeof(Locket22Behaviour)
                        || obj.GetType() == typeof(Locket33Behaviour))
						{
							targetPriorityOne.Add(obj);
						}
						else if (obj.isBlock && obj.GetType() != typeof(MetalBehaviour))
						{
							targetPriorityTwo.Add(obj);
						}
						else
						{
							targetPriorityThree.Add(obj);
						}

						break;
                    case (int)GameMode.Type.BAKING:
                        // In baking mode, a cell whose tile has jelly and a `ChocolateCat` has top
                        // priority.
                        var tile = BoardInstance.getTileScriptWithColRow(obj.mCol, obj.mRow);
                        if (tile != null && tile.HasJelly && tile.ChocolateCat != null)
                        {
                            targetPriorityOne.Add(obj);
                        }
						else if ((obj.GetType() == typeof(CandyBehaviour) && obj.GetComponent<CandyBehaviour>().isfish && GameModel.Instance.BakingConfig.IsInCollectList((int)CandyFields.TYPEID.FISH)) ||
                            (obj.GetType() == typeof(CandyBehaviour) && GameModel.Instance.BakingConfig.IsInCollectList(obj.GetComponent<CandyBehaviour>().mID))
                            || (obj.GetType() == typeof(CupcakeBehaviour) && GameModel.Instance.BakingConfig.IsInCollectList((int)CandyFields.TYPEID.CUPCAKE)) 
                            || (obj.GetType() == typeof(CookieBehaviour) && GameModel.Instance.BakingConfig.IsInCollectList((int)CandyFields.TYPEID.COOKIE)) 
                            || (obj.GetType() == typeof(GummyBearBehaviour) && GameModel.Instance.BakingConfig.IsInCollectList((int)CandyFields.TYPEID.GUMMY))
                            || (obj.GetType() == typeof(JamjarBehaviour) && GameModel.Instance.BakingConfig.IsInCollectList((int)CandyFields.TYPEID.JAMJAR)))
                        {
							// A jam jar redirects the target to the object at row + 1. If that
							// cell is empty or metal, `break` leaves the switch, not the loops,
							// and nothing is added for this cell.
							if (obj.GetType() == typeof(JamjarBehaviour))
							{
								obj = BoardInstance.getBoardObjectWithColRow(col, row + 1);
								if (obj == null || obj.GetType() == typeof(MetalBehaviour))
								{
									break;
								}
							}
                            targetPriorityOne.Add(obj);
                        }
						else if ((obj.isBlock && obj.GetType() != typeof(MetalBehaviour))
                                || ((obj.GetType() == typeof(CupcakeBehaviour) && !GameModel.Instance.BakingConfig.IsInCollectList((int)CandyFields.TYPEID.CUPCAKE)) 
                                     || (obj.GetType() == typeof(CookieBehaviour) && !GameModel.Instance.BakingConfig.IsInCollectList((int)CandyFields.TYPEID.COOKIE))))
                        {
                            targetPriorityTwo.Add(obj);
                        }
						else if (obj.GetType() != typeof(MetalBehaviour) 
                                 && obj.GetType() != typeof(FireworksBehaviour))
						{
							targetPriorityThree.Add(obj);
						}
						break;
					case (int)GameMode.Type.GIFT:
						if (obj.GetType() == typeof(Gift11Behaviour)
							|| obj.GetType() == typeof(GiftPartBehaviour)
							|| obj.GetType() == typeof(Gift22Behaviour)
							|| obj.GetType() == typeof(Gift33Behaviour))
						{
							// A gift piece is replaced by the object at row + 1, and only a plain
							// candy, rock or `Blocker11` there is added; otherwise the cell adds
							// nothing.
							obj = BoardInstance.getBoardObjectWithColRow(col, row + 1);
							if (obj != null 
								&& (obj.GetType() == typeof(CandyBehaviour)
                                || obj.GetType() == typeof(RockBehaviour)
                                || obj.GetType() == typeof(Blocker11Behaviour)))
							{
								targetPriorityOne.Add(obj);
							}
						}
						else if (obj.isBlock && obj.GetType() != typeof(MetalBehaviour))
						{
							targetPriorityTwo.Add(obj);
						}
						else
						{
							targetPriorityThree.Add(obj);
						}

						break;
				}
			}
		}

		int length = 1;
		int rndIndex = 0;

		if (IsPack) length = 3;

		// Each pick comes from the highest non-empty list and is removed from it, so targets never
		// repeat. If the lists run out, fewer than `length` targets are returned.
		for (int i = 0; i < length; i++)
		{
			if (targetPriorityOne.Count > 0)
			{
				rndIndex = UnityEngine.Random.Range(0, targetPriorityOne.Count);
				targets.Add(targetPriorityOne[rndIndex]);
				targetPriorityOne.RemoveAt(rndIndex);
			}
			else if (targetPriorityTwo.Count > 0)
			{
				rndIndex = UnityEngine.Random.Range(0, targetPriorityTwo.Count);
				targets.Add(targetPriorityTwo[rndIndex]);
				targetPriorityTwo.RemoveAt(rndIndex);
			}
			else if (targetPriorityThree.Count > 0)
			{
				rndIndex = UnityEngine.Random.Range(0, targetPriorityThree.Count);
				targets.Add(targetPriorityThree[rndIndex]);
				targetPriorityThree.RemoveAt(rndIndex);
			}
		}

		return targets;
	}

	void FilterTarget(ref List<BoardObject> myTargets, List<BoardObject> otherTargets)
	{
		for (int i = 0; i < otherTargets.Count; i++)
		{
			if (myTargets.Contains(otherTargets[i]))
			{
				myTargets.Remove(otherTargets[i]);
			}
		}
	}

	public override void setPowerCandy(int type)
	{
		// Fireworks never become a power candy, whatever type is given.
		mPow = 0;
	}

	public override void resetSkin()
	{
		setSkin(getSkin(mID, IsPack));
	}

	/// <summary>
	/// Ids outside 0..5 fall back to 0. For example, id 7 as a pack gives `candynamelist[0] +
	/// "_fireworkspack"`.
	/// </summary>
	string getSkin(int id, bool isPack)
	{
		string skin = string.Empty;
		
		if (id < 0 || id > 5)
		{
			id = 0;
		}

		if (isPack)
		{
			skin = GameModel.Instance.candynamelist[id] + "_fireworkspack";
		}
		else
		{
			skin = GameModel.Instance.candynamelist[id] + "_fireworks";
		}

		return skin;
	}
}
