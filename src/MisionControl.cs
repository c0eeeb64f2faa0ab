using UnityEngine;

/// <summary>
/// Mission tracker: counts the events the game posts into MissionValue's counters and saves each
/// count under the key MissionValue.GetMissionTime reads. Added by EventDispatcher to its object.
/// </summary>
public class MisionControl : MonoBehaviour
{
    private static MisionControl mControl;

    // The tracker rides on the dispatcher, which is made on first use, so it is there whenever it is asked for.
    public static MisionControl control
    {
        get
        {
            if (mControl == null)
            {
                mControl = EventDispatcher.Instance.GetComponent<MisionControl>();
            }
            return mControl;
        }
    }

    void Awake()
    {
        mControl = this;
        EventDispatcher dispatcher = GetComponent<EventDispatcher>();
        dispatcher.RegisterListener(EventID.OnTookPhoto, (param) => MissionValue.CurrentTimeTookPhoto = Count("CurrentTimeTookPhoto", 1));
        dispatcher.RegisterListener(EventID.OnCollect, (param) => MissionValue.CurrentTimeCollect = Count("CurrentTimeCollect", 1));
        dispatcher.RegisterListener(EventID.OnCollectPiece, (param) => MissionValue.CurrentTimeCollectPiece = Count("CurrentTimeCollectPiece", 1));
        dispatcher.RegisterListener(EventID.OnCreatePiece, (param) => MissionValue.CurrentTimeCreatePiece = Count("CurrentTimeCreatePiece", 1));
        // OnEarnStars carries the number of stars earned.
        dispatcher.RegisterListener(EventID.OnEarnStars, (param) => MissionValue.CurrentTimeEarnStars = Count("CurrentTimeEarnStars", (int)param));
    }

    private int Count(string key, int amount)
    {
        int value = PlayerPrefs.GetInt(key) + amount;
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
        return value;
    }

    /// <summary>
    /// The seasonal event is over: its missions go and the counts only its missions use
    /// (pieces collected and created, stars earned) start again from 0.
    /// </summary>
    public void OnResetSpecialMission()
    {
        MissionValue.currentSpecialMission.Clear();
        MissionValue.CurrentTimeCollectPiece = 0;
        MissionValue.CurrentTimeCreatePiece = 0;
        MissionValue.CurrentTimeEarnStars = 0;
        PlayerPrefs.SetInt("CurrentTimeCollectPiece", 0);
        PlayerPrefs.SetInt("CurrentTimeCreatePiece", 0);
        PlayerPrefs.SetInt("CurrentTimeEarnStars", 0);
        PlayerPrefs.Save();
    }
}
