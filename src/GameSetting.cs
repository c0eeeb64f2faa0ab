using UnityEngine;

/// <summary>
/// The player's settings, kept in PlayerPrefs. Sound is on until turned off.
/// </summary>
public class GameSetting : Singleton<GameSetting>
{
    private const string SOUND_ENABLE_KEY = "SOUND_ENABLE";

    public bool SoundEnable
    {
        get
        {
            return PlayerPrefs.GetInt(SOUND_ENABLE_KEY, 1) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(SOUND_ENABLE_KEY, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
}
