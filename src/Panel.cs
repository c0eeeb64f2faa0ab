using UnityEngine;

/// <summary>
/// A sliding panel of the garden's HUD. Its content shows while it is up (APPEAR).
/// </summary>
public class Panel : MonoBehaviour
{
    public enum State
    {
        APPEAR,
        DISAPPEAR
    }

    public State state = State.DISAPPEAR;
    public GameObject content;

    public virtual void Show()
    {
        content.SetActive(true);
        state = State.APPEAR;
    }

    public void Hide()
    {
        content.SetActive(false);
        state = State.DISAPPEAR;
    }
}
