using UnityEngine;
using Spine;
using UnityEngine.Events;

/// <summary>
/// Plays Spine press, release and idle animations on a button and raises the touch and release
/// events.
/// </summary>
public class ButtonBehaviour : SpineAnimationBehaviour {
	private enum State {
		IDLE,
		PRESS,
		RELEASE
	}
	State state = State.IDLE;
	public UnityEvent OnTouchEvent;
	public UnityEvent OnReleaseEvent;
	bool IsTouchable = true;

	void Start()
	{
		Init();
	}

	void Update () {
		// Presses come only through the OnMouse handlers, which fire over this object's collider.
		// The release animation plays once and then falls back to the looping idle.
		if (state == State.RELEASE) {
			if (IsEndOfAnimation ()) {
				switchState (State.IDLE);
			}
		}
	}

	void OnMouseDown()
	{
		if(!IsTouchable)
			return;
		switchState (State.PRESS);
		OnTouchEvent.Invoke ();
	}
	void OnMouseUp()
	{
		if(!IsTouchable)
			return;
		switchState (State.RELEASE);
		OnReleaseEvent.Invoke ();
	}

	private void switchState(State newstate)
	{
		resetAnimation (true);
		switch (newstate) {
		case State.IDLE:
			setAnim ("Button_Idle", true);
			break;
		case State.PRESS:
			setAnim ("Button_Press", false);
			break;
		case State.RELEASE:
			setAnim ("Button_Release", false);
			break;
		}
		state = newstate;
	}

	public void disableTouch()
	{
		IsTouchable = false;
	}
	public void enableTouch()
	{
		IsTouchable = true;
	}
	
	
}
