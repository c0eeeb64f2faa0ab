/*
 * Announcement dialog whose OK button behaves according to the announcement type. Show fills in
 * the texts, picks the button label and stores the callbacks. The OK and close handlers each hide
 * the dialog, destroy it, then run their stored callback.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DialogForceUpdate : Dialog
{
    public Text mTitle;
    public Text mDescription;
	public Text btnOkText;
	public RectTransform content;
    System.Action OkAction, CloseAction;
    RectTransform rect;

    protected override void Awake()
    {
        base.Awake();
        rect = GetComponent<RectTransform>();
    }

    public void Show(string title, string message, string annoucementType, System.Action ok = null, System.Action close = null)
    {
        mTitle.text = title;
        mDescription.text = message;
        // Resizing waits until the end of the frame so the content rect already has its laid-out
        // height.
        StartCoroutine(UpdateSize());
		// Trim ignores surrounding whitespace, and the type must not be null. Any type other than
		// "GAMEUPDATE" or "URL" makes OK run the close callback.
		if (annoucementType.Trim () == "GAMEUPDATE") {
			btnOkText.text = Singleton<GameText>.Instance.NEW_UPDATE_BUTTON_UPDATE_NOW;
			OkAction = ok;
			CloseAction = close;
		} else if (annoucementType.Trim () == "URL") {
			btnOkText.text = "CHECK IT OUT";
			OkAction = ok;
			CloseAction = close;
		} else {
			btnOkText.text = Singleton<GameText>.Instance.TEXT_DIALOG_OK;
			OkAction = close;
			CloseAction = close;
		}
		btnOkText.font = Singleton<FontManager>.Instance.GetFont (FontType.ChaleOne);
	}

	public override void OnTouchCloseButton()
	{
        hideWithAction(() =>
        {
            destroy();
            AppManager.SafeCall(CloseAction);
        });
		Singleton<SoundController>.Instance.playButtonSound ();
	}

	public void OnTouchOkButton()
	{
        hideWithAction(() =>
        {
            destroy();
            AppManager.SafeCall(OkAction);
        });
        Singleton<SoundController>.Instance.playButtonSound ();
	}
    IEnumerator UpdateSize()
    {
        yield return new WaitForEndOfFrame();
        // Dialog height is the content height plus 280, e.g. content 400 gives 680.
        rect.sizeDelta = new Vector2(rect.rect.width, content.rect.height + 280);
    }
}
