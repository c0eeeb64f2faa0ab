using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Base of the popups. A dialog becomes the top dialog when it wakes; the back key (Escape, sent
/// by AppManager) acts as its close button. Subclasses hide and destroy themselves on close, and
/// the dialog below is on top again.
/// </summary>
public class Dialog : MonoBehaviour
{
    // Run by the subclass once the dialog has closed (AppManager.ShowDialog's onClose).
    protected internal Action mEndAction;
    // The dialog that was on top before this one; it is on top again when this one goes.
    private Dialog mPrevious;

    protected virtual void Awake()
    {
        mPrevious = AppManager.mCurrentActiveDialog;
        AppManager.mCurrentActiveDialog = this;
    }

    /// <summary>
    /// The dialog stops being the top one, so the back key no longer reaches it.
    /// </summary>
    public virtual void OnTouchCloseButton()
    {
        Release();
    }

    public virtual void OnTouchBackKey()
    {
        OnTouchCloseButton();
    }

    /// <summary>
    /// Shrinks the dialog away, then runs the action.
    /// </summary>
    public void hideWithAction(Action action)
    {
        Release();
        transform.DOScale(0f, 0.2f).SetEase(Ease.InBack).OnComplete(() =>
        {
            action();
        });
    }

    public void destroy()
    {
        Release();
        Destroy(gameObject);
    }

    private void Release()
    {
        if (AppManager.mCurrentActiveDialog == this)
        {
            AppManager.mCurrentActiveDialog = mPrevious;
        }
    }
}
