using System;
using UnityEngine.UI;

/// <summary>
/// The yes/no dialog (AppManager.ShowYesNo): the alert with a second answer. Yes runs onYes, No runs
/// onNo, the close button and the back key run onClose.
/// </summary>
public class DialogYesNo : DialogAlert
{
    public Button NoButton;

    public void Init(string title, string message, Action onYes, Action onNo, Action onClose, string yesText, string noText, int order, string layerName)
    {
        Init(title, message, onYes, onClose, yesText, order, layerName);
        NoButton.GetComponentInChildren<Text>().text = noText;
        NoButton.onClick.AddListener(() => Close(onNo));
    }
}
