/*
 * Fades a pooled sprite to transparent while moving it along one axis, then returns it to the fade
 * pool.
 */
using UnityEngine;
using DG.Tweening;

public class FlyAndFade : MonoBehaviour {

	public enum Direction{
		Up = 0,
		Down = 1,
		Right = 2,
		Left = 3,
	}

	[Header("Setup")]
	[SerializeField]
	private SpriteRenderer render;

	/// <summary>
	/// Alpha goes from 1 to 0 over duration while the local position moves by strength units, e.g.
	/// Up with strength 10 from y 2 ends at y 12. Only the move's completion returns the object.
	/// </summary>
	public void Init(Vector3 position, Sprite sprite, Vector3 localScale, Vector3 rotation ,float duration = 1.0f, Direction direction = Direction.Up, int strength = 10){
		
		// Colour is reset to white because a reused object still carries the alpha from its last
		// fade.
		render.color = Color.white;
		render.DOFade (0.0f, duration);
		render.transform.position = position;
		render.sprite = sprite;
		render.transform.localScale = localScale;
		render.transform.localEulerAngles = rotation;

		float endValue = 0;

		switch(direction){
		case Direction.Up:
			endValue = render.transform.localPosition.y + strength;
			render.transform.DOLocalMoveY (endValue, duration).OnComplete (OnCompleteMove);
			break;
		case Direction.Down:
			endValue = render.transform.localPosition.y - strength;
			render.transform.DOLocalMoveY (endValue, duration).OnComplete (OnCompleteMove);
			break;
		case Direction.Left:
			endValue = render.transform.localPosition.x - strength;
			render.transform.DOLocalMoveX (endValue, duration).OnComplete (OnCompleteMove);
			break;
		case Direction.Right:
			endValue = render.transform.localPosition.x + strength;
			render.transform.DOLocalMoveX (endValue, duration).OnComplete (OnCompleteMove);
			break;
		}
	}
	void OnCompleteMove(){
		Singleton<GlobalObjectPool>.Instance.ReturnToPoolFade(this.gameObject, GlobalObjectPool.objectFade.items);
	}
}
