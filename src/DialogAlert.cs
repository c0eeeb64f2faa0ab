using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The alert dialog (AppManager.ShowAlert): a title, a message and an OK button. OK runs onOk, the
/// close button and the back key run onClose; either way the dialog hides and is destroyed first.
/// </summary>
public class DialogAlert : Dialog
{
    public Text TitleText;
    public Text MessageText;
    public Button OkButton;
    public Button CloseButton;

    private Action mOnClose;

    /// <summary>
    /// An empty okText shows the localized OK. order places the dialog's canvas among the others.
    /// </summary>
    public void Init(string title, string message, Action onOk, Action onClose, string okText, int order, string layerName)
    {
        TitleText.text = title;
        MessageText.text = message;
        OkButton.GetComponentInChildren<Text>().text = okText == string.Empty ? Singleton<GameText>.Instance.TEXT_DIALOG_OK : okText;
        GetComponent<Canvas>().sortingOrder = order;
        GetComponent<Canvas>().sortingLayerName = layerName;

        mOnClose = onClose;
        OkButton.onClick.AddListener(() => Close(onOk));
        CloseButton.onClick.AddListener(OnTouchCloseButton);
    }

    public override void OnTouchCloseButton()
    {
        base.OnTouchCloseButton();
        Close(mOnClose);
    }

    protected void Close(Action action)
    {
        Singleton<SoundController>.Instance.playButtonSound();
        hideWithAction(() =>
        {
            destroy();
            AppManager.SafeCall(action);
        });
    }
}
