using UnityEngine;

/// <summary>
/// Counts what the achievements are made of, kept in PlayerPrefs.
/// </summary>
public class AchievementController : Singleton<AchievementController>
{
    public const string COLLECT_MEOW = "ACHIEVEMENT_COLLECT_MEOW";

    /// <summary>
    /// One more cat collected.
    /// </summary>
    public void SetCollectMeowEvent()
    {
        PlayerPrefs.SetInt(COLLECT_MEOW, PlayerPrefs.GetInt(COLLECT_MEOW, 0) + 1);
        PlayerPrefs.Save();
    }
}
