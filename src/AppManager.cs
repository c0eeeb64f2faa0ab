using System;
using System.Collections;
using System.IO;
using SmartLocalization;
using UnityEngine;

/// <summary>
/// The app's root object: opens dialogs, keeps the top one and sends it the back key.
/// </summary>
public class AppManager : MonoSingleton<AppManager>
{
    // The dialog on top; the back key goes to it. Null when no dialog is open.
    public static Dialog mCurrentActiveDialog;

    /// <summary>
    /// Reads back what the last run saved that the app needs from the start: the one-time offers
    /// already shown, and the language the player chose (ButtonLanguageBehaviour keeps it under LANG_CODE).
    /// </summary>
    void Awake()
    {
        GameUtils.LoadUsedOffer();
        LanguageManager.Instance.ChangeLanguage(new SmartCultureInfo(PlayerPrefs.GetString(GameConsts.LANG_CODE_KEY, "en")));
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && mCurrentActiveDialog != null)
        {
            mCurrentActiveDialog.OnTouchBackKey();
        }
    }

    public static T ShowDialog<T>(string path) where T : Dialog
    {
        return ShowDialog(path) as T;
    }

    /// <summary>
    /// Creates the dialog from its prefab under Resources. onShow runs once it is up; onClose is
    /// kept as the dialog's end action, run when it closes.
    /// </summary>
    public static Dialog ShowDialog(string path, Action onShow = null, Action onClose = null)
    {
        GameObject obj = Instantiate(Resources.Load(path)) as GameObject;
        Dialog dialog = obj.GetComponent<Dialog>();
        dialog.mEndAction = onClose;
        SafeCall(onShow);
        return dialog;
    }

    public static void SafeCall(Action action)
    {
        if (action != null)
        {
            action();
        }
    }

    public static void ShowAlert(string title, string message, Action onOk, Action onClose, string okText, int order, string layerName)
    {
        ShowDialog<DialogAlert>(GameConsts.DEFAULT_PREFAB_DIALOG_ALERT).Init(title, message, onOk, onClose, okText, order, layerName);
    }

    public static void ShowYesNo(string title, string message, Action onYes, Action onNo, Action onClose, string yesText, string noText, int order, string layerName)
    {
        ShowDialog<DialogYesNo>(GameConsts.DEFAULT_PREFAB_DIALOG_YES_NO).Init(title, message, onYes, onNo, onClose, yesText, noText, order, layerName);
    }

    /// <summary>
    /// The screen area spanned by three markers: origin at its bottom left, right at its bottom right
    /// and top at its top left, times scale. Markers in the world are seen through the main camera.
    /// </summary>
    public static Rect getTextureRect(Transform origin, Transform right, Transform top, int scale, bool isWorldSpace)
    {
        Vector3 o = origin.position;
        Vector3 r = right.position;
        Vector3 t = top.position;
        if (isWorldSpace)
        {
            o = Camera.main.WorldToScreenPoint(o);
            r = Camera.main.WorldToScreenPoint(r);
            t = Camera.main.WorldToScreenPoint(t);
        }
        return new Rect(o.x * scale, o.y * scale, (r.x - o.x) * scale, (t.y - o.y) * scale);
    }

    /// <summary>
    /// Reads the pixels of rect once the frame is drawn, and hands them over as a new texture.
    /// </summary>
    public void TakeScreenshotRectWithReadPixel(Action<Texture2D> callback, int scale, Rect rect)
    {
        StartCoroutine(_TakeScreenshotRectWithReadPixel(callback, rect));
    }

    IEnumerator _TakeScreenshotRectWithReadPixel(Action<Texture2D> callback, Rect rect)
    {
        yield return new WaitForEndOfFrame();
        Texture2D texture = new Texture2D((int)rect.width, (int)rect.height);
        texture.ReadPixels(rect, 0, 0);
        texture.Apply();
        callback(texture);
    }

    /// <summary>
    /// Writes the texture to path as a PNG file.
    /// </summary>
    public void SaveFile(Texture2D texture, string path, Action onDone)
    {
        File.WriteAllBytes(path, texture.EncodeToPNG());
        SafeCall(onDone);
    }
}
