/*
 * An ice overlay attached to a BoardObject that blocks the object while the ice level, from 1 to
 * 6, is above zero. Each GetHit while idle lowers the level and plays a transition animation. A
 * coroutine waits for that animation to end, then shows the idle animation for the new level or
 * removes the ice at level 0.
 */
using System.Collections;
using UnityEngine;

public class IceCubeBehaviour : MonoBehaviour
{
	private enum Status
	{
		IDLE = 0,
		HITTING = 1,
	}

	private BoardObject _parent;

	private SpineAnimationBehaviour _iceCubeSpine;

	private int _level;

	private Status _status;

	private void Awake()
	{
		_iceCubeSpine = GetComponent<SpineAnimationBehaviour>();
	}

	public bool IsInIdleState()
	{
		return _status == Status.IDLE;
	}

	/// <summary>
	/// Awake must already have set _iceCubeSpine. A tile value that matches no ice level gives
	/// level 0 and unblocks the parent, and PlayIdleAnim then sets no animation.
	/// </summary>
	public void InitIceCube(BoardObject parent, int lv)
	{
		_iceCubeSpine.Init();
		_parent = parent;
		_parent.isBlock = true;
		_parent.iceCube = this;
		transform.SetParent(_parent.transform);
		transform.localPosition = Vector3.zero;
		if (lv == GameModel.Instance.TILE_TYPE_ICE_CUBE_LV1)
		{
			_level = 1;
		}
		else if (lv == GameModel.Instance.TILE_TYPE_ICE_CUBE_LV2)
		{
			_level = 2;
		}
		else if (lv == GameModel.Instance.TILE_TYPE_ICE_CUBE_LV3)
		{
			_level = 3;
		}
		else if (lv == GameModel.Instance.TILE_TYPE_ICE_CUBE_LV4)
		{
			_level = 4;
		}
		else if (lv == GameModel.Instance.TILE_TYPE_ICE_CUBE_LV5)
		{
			_level = 5;
		}
		else if (lv == GameModel.Instance.TILE_TYPE_ICE_CUBE_LV6)
		{
			_level = 6;
		}
		else
		{
			_level = 0;
			parent.isBlock = false;
		}
		PlayIdleAnim();
	}

	private void PlayIdleAnim()
	{
		_status = Status.IDLE;
		switch (_level)
		{
		case 1:
			_iceCubeSpine.setAnim("ice1", true);
			break;
		case 2:
			_iceCubeSpine.setAnim("ice2", true);
			break;
		case 3:
			_iceCubeSpine.setAnim("ice3", true);
			break;
		case 4:
			_iceCubeSpine.setAnim("ice4", true);
			break;
		case 5:
			_iceCubeSpine.setAnim("ice5", true);
			break;
		case 6:
			_iceCubeSpine.setAnim("ice6", true);
			break;
		}
	}

	private void PlayHitAnim()
	{
		_status = Status.HITTING;
        Singleton<SoundController>.Instance.playSound(GameConsts.DEFAULT_SOUND_ICE_CUBE_HIT);
        // The animation is chosen by the already lowered level, so a drop from 3 to 2 plays
        // ice3_2.
        switch (_level)
		{
		case 0:
			_iceCubeSpine.setAnim("ice1_0", false);
			break;
		case 1:
			_iceCubeSpine.setAnim("ice2_1", false);
			break;
		case 2:
			_iceCubeSpine.setAnim("ice3_2", false);
			break;
		case 3:
			_iceCubeSpine.setAnim("ice4_3", false);
			break;
		case 4:
			_iceCubeSpine.setAnim("ice5_4", false);
			break;
		case 5:
			_iceCubeSpine.setAnim("ice6_5", false);
			break;
		}
		StartCoroutine(WaitHittingAnim());
	}

	private IEnumerator WaitHittingAnim()
	{
		yield return new WaitUntil(() => _iceCubeSpine.IsEndOfAnimation());
		if (_level > 0)
		{
			PlayIdleAnim();
		}
		else
		{
			Destroy();
		}
	}

	public void Destroy()
	{
		// A cupcake parent stays blocked after the ice is gone; any other parent is unblocked and
		// removed from the board's cross list.
		if (_parent.GetType() == typeof(CupcakeBehaviour))
		{
			_parent.isBlock = true;
		}
		else
		{
			_parent.isBlock = false;
			BoardBehaviours.Instance.removeBoardObjectFromCross(_parent);
		}
		_parent.iceCube = null;
		Destroy(gameObject);
	}

	public void GetHit()
	{
		// Hits that arrive during the hitting animation are ignored, so one animation plays per
		// level.
		if (_level > 0 && _status == Status.IDLE)
		{
			_level--;
			PlayHitAnim();
		}
	}
}
