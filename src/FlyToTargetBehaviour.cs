/*
 * Moves a pooled reward icon along a Bezier curve from its position to a target. SetFly builds the
 * curve and switches to the Fly state. Update then advances a 0-to-1 parameter each frame, and on
 * arrival a sound plays and the object goes back to the pool that matches typeEffect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlyToTargetBehaviour : MonoBehaviour
{
	private enum State {
		Ready,
		Fly,
	}

	#region 貝茲曲線 飛行數據
	CurvePath curvePath;
	public Vector3 targetPosition;

	#endregion

	float timecount = 0.0f;
	float speed = 1.5f;
	public float multipleSpeed = 1.0f;
	State state = State.Ready;

	[SerializeField]
	TrailRenderer trailChil;
	[SerializeField]
	Sprite[] RandomSprite;

	public bool IsScale;
	SpriteRenderer sprite;
	public Action onFlyDone;
	public TypeEffect typeEffect;

	#region Unity Function
	void Awake()
	{
		curvePath = new CurvePath ();
		state = State.Ready;
		if (this.GetComponentInChildren<SpriteRenderer> ()) {
			sprite = this.GetComponentInChildren<SpriteRenderer> ();
		}
	}

	void Update()
	{
		if (state == State.Fly)
		{
			UpdateFly();
		}
	}
	void OnEnable(){
		
		// Picks a random sprite when any are set and restores full scale, since IsScale shrinks
		// the object during flight.
		if (sprite && RandomSprite.Length > 0) {
			sprite.sprite = RandomSprite [UnityEngine.Random.Range (0, RandomSprite.Length)];
		}
		this.transform.localScale = new Vector3 (1, 1, 1);
		// Fallback return after 3 seconds in case the flight never ends. ReturnToPool stops this
		// timer when the flight finishes first.
		StartCoroutine (ReturnToPoolAfter (3.0f));
	}
	#endregion

	void UpdateFly()
    {
		if (timecount >= 1)
        {
			timecount = 0.0f;
			state = State.Ready;
			trailChil.enabled = false;
			Singleton<SoundController>.Instance.playSound (GameConsts.DEFAULT_SOUND_SIMULATION_COIN);
			ReturnToPool ();
        }
		else
        {
			// With speed 1.5 and multipleSpeed 1, the parameter reaches 1 after about 0.67
			// seconds.
			timecount += Time.smoothDeltaTime * speed * multipleSpeed;
			Vector3 pos = curvePath.CalculateBezierPoint(timecount);
			Vector3 delta = pos - transform.position;
			float angle = Mathf.Atan2(delta.y, delta.x) * Mathf.Rad2Deg;
			// Turns the object's up axis to point along its direction of travel.
			transform.localRotation = Quaternion.Euler(0, 0, angle - 90);
			transform.position = pos;
			if (IsScale) {
				// Shrinks by 0.01 per frame, so the final size depends on the frame rate.
				transform.localScale = new Vector3 (this.transform.localScale.x - 0.01f, this.transform.localScale.y - 0.01f, 1);
			}
        }
    }

	void ReturnToPool()
    {
		// Stops the fallback timer so the object is not returned a second time after being reused.
		StopAllCoroutines ();
		switch (typeEffect) {
		case TypeEffect.Coin:
			Singleton<GlobalObjectPool>.Instance.returnToPool (this.gameObject, GlobalObjectPool.objectsIndex.coinFly);			
			break;
		case TypeEffect.Diamonds:
			Singleton<GlobalObjectPool>.Instance.returnToPool (this.gameObject, GlobalObjectPool.objectsIndex.diamondFly);			
			break;
		case TypeEffect.Fish:
			Singleton<GlobalObjectPool>.Instance.returnToPool (this.gameObject, GlobalObjectPool.objectsIndex.fish);			
			break;
		case TypeEffect.Xp:
			Singleton<GlobalObjectPool>.Instance.returnToPool (this.gameObject, GlobalObjectPool.objectsIndex.xp);				
			break;
		default:
			Singleton<GlobalObjectPool>.Instance.returnToPool (this.gameObject, GlobalObjectPool.objectsIndex.coinFly);		
			break;
		}
    }
  
	IEnumerator ReturnToPoolAfter(float sec){
		yield return new WaitForSeconds (sec);
		ReturnToPool ();
	}
    #region Public 

    public void SetFly()
    {
        // The curve starts at the current position, so the object must be placed before this call.
        curvePath.setPoint2(this.transform.position, targetPosition);
        
		state = State.Fly;

		timecount = 0;
		trailChil.enabled = true;
    }

    public void SetFlyTo(Vector3 target)
    {
        targetPosition = target;
        SetFly();
    }
	public void SortLayer(){
		trailChil.sortingLayerName = "top";
		trailChil.sortingOrder = 10;
		if (sprite) {
			sprite.sortingLayerName = "top";
			sprite.sortingOrder = 10;
		}
	}

    #endregion
}
