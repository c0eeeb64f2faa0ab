/*
 * One of two linked tab buttons acting as a toggle pair. Turning one on turns its otherButton off
 * and the reverse. Each change swaps sprite and text color, moves the active tab last in sibling
 * order and runs the open or close callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TabButtonVisitor : MonoBehaviour
{
    [Header("UI")]
    public Image imageButton;
    public Text textButton;

    [Space]
    public Sprite sprOn;
    public Sprite sprOff;
    public Color colorOn;
    public Color colorOff;

    [Space]
    public State state = State.On;

    [Space]
    [Header("Reference")]
    public TabButtonVisitor otherButton;
    public System.Action onOpenTab;
    public System.Action onCloseTab;
    private Button button;

    void Awake()
    {
        button = GetComponent<Button>();
    }

    /// <summary>
    /// Recursion ends at the equality guard. With A on and B off, touching B turns B on; A matches,
    /// so A.SwitchState(Off) runs, then A sees B on, unlike its Off, and stops.
    /// </summary>
    public void SwitchState(State newState)
    {
        if (state == newState)
        {
            return;
        }
        state = newState;
        if (state == State.On)
        {
            imageButton.sprite = sprOn;
            textButton.color = colorOn;
            // UI children later in sibling order draw on top, so the active tab is drawn above the
            // other.
            transform.SetAsLastSibling();

            if (onOpenTab != null)
            {
                onOpenTab();
            }
        }
        else
        {
            imageButton.sprite = sprOff;
            textButton.color = colorOff;
            transform.SetAsFirstSibling();

            if (onCloseTab != null)
            {
                onCloseTab();
            }
        }
        if (otherButton.state == state)
        {
            if (state == State.On)
            {
                otherButton.SwitchState(State.Off);
            }
            else
            {
                otherButton.SwitchState(State.On);
            }
        }

        StartCoroutine(_FixClorBug());
    }

    IEnumerator _FixClorBug()
    {
        button.enabled = false;
        yield return new WaitForSeconds(0.2f);
        button.enabled = true;
    }

    public void OnTouch()
    {
        SwitchState(State.On);
    }

    public enum State { On, Off };
}
