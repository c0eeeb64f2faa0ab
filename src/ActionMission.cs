using UnityEngine;

/// <summary>
/// The mission board in the garden: a tap on it (MissionInput) opens the mission popup.
/// </summary>
public class ActionMission : MonoBehaviour
{
    public static ActionMission Instance;

    void Awake()
    {
        Instance = this;
    }

    public void DoShowPopup()
    {
        Singleton<SoundController>.Instance.playButtonSound();
        AppManager.ShowDialog(GameConsts.DEFAULT_PREFAB_DIALOG_MORE_MISSION);
    }
}
