using System;
using UnityEngine;

/// <summary>
/// The app's root object: opens dialogs, keeps the top one and sends it the back key.
/// </summary>
public class AppManager : MonoSingleton<AppManager>
{
    // The dialog on top; the back key goes to it. Null when no dialog is open.
    public static Dialog mCurrentActiveDialog;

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
}
