using System;

/// <summary>
/// The garden picker popup. onShow runs once it is up; onClose when its close button has closed it.
/// </summary>
public class DialogGarden : Dialog
{
    public void Show(Action onShow, Action onClose)
    {
        mEndAction = onClose;
        AppManager.SafeCall(onShow);
    }

    public override void OnTouchCloseButton()
    {
        Singleton<SoundController>.Instance.playButtonSound();
        hideWithAction(() =>
        {
            destroy();
            AppManager.SafeCall(mEndAction);
        });
    }
}
