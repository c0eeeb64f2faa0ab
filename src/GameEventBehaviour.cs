/*
 * Turns mouse input on the board into play. A press either applies the selected power-up to the
 * board object under the pointer or starts a board touch. A release is compared with the press in
 * world space, which sends BoardBehaviours a swipe in one of four directions or a plain release.
 */
using UnityEngine;

public class GameEventBehaviour : MonoBehaviour {
	public float SwipeRate;
	private Touch t;
	private Vector3 startPos;
	private Vector3 endPos;
	private Vector3 distance;
	private float distanceX;
	private float distanceY;

	private BoardObject tempBoardObject;

	public void Update ()
	{
		{
			if (Input.GetMouseButtonDown(0))
			{
                startPos = Input.mousePosition;
                // While a power-up is selected, a press targets only an object in its normal state
                // that can be hit, and presses are ignored during the first-time tutorial;
                // releases are ignored.
                if (PowerUpManager.Instance.mPowerUpInSelect != null)
                {
                    if (BoardBehaviours.Instance.isInFirstTimeTutorial)
                        return;
                    tempBoardObject = BoardBehaviours.Instance.getBoardObjectAtPosition(startPos);
                    if (tempBoardObject != null && tempBoardObject.IsInNormalState() && BoardBehaviours.Instance.IsBoardObjectHitable(tempBoardObject))
                    {
                        PowerUpManager.Instance.mPowerUpInSelect.Activate(tempBoardObject);
                    }

                }
                else
                {
                    BoardBehaviours.Instance.startTouch(startPos);
                }
				
			} else if (Input.GetMouseButtonUp(0)) {
                if (PowerUpManager.Instance.mPowerUpInSelect != null)
                    return;
                endPos = Input.mousePosition;
				// Both points go through the gameplay camera, so SwipeRate is measured in world
				// units.
				distance = MonoSingleton<GameInstanceBehaviour>.Instance.GamePlayCamera.ScreenToWorldPoint(endPos) - MonoSingleton<GameInstanceBehaviour>.Instance.GamePlayCamera.ScreenToWorldPoint(startPos);

				checkStatusTouch(distance);
			}
		}
	}

	private void checkStatusTouch (Vector3 dis)
	{
		if (dis.magnitude > SwipeRate) {
			distanceX = distance.x;
			distanceY = distance.y;
			// The larger axis wins; when both are equal, the swipe counts as vertical.
			if(Mathf.Abs(distanceX) > Mathf.Abs(distanceY))
			{
				if(distanceX > 0)
				{
					BoardBehaviours.Instance.swipe(GameConsts.DEFAULT_SWIPE_DIRECTION_RIGHT);
				}else{
					BoardBehaviours.Instance.swipe(GameConsts.DEFAULT_SWIPE_DIRECTION_LEFT);
				}
			}else
			{
				if(distanceY > 0)
				{
					BoardBehaviours.Instance.swipe(GameConsts.DEFAULT_SWIPE_DIRECTION_UP);
				}else{
					BoardBehaviours.Instance.swipe(GameConsts.DEFAULT_SWIPE_DIRECTION_DOWN);
				}
			}

			
		} else {
			BoardBehaviours.Instance.startRelease();
		}
	}




}
