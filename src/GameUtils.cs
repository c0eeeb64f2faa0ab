using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class GameUtils
{
    /// <summary>
    /// True on percent of 100 draws: randomPercent(65) is true for Range(0, 100) below 65.
    /// </summary>
    public static bool randomPercent(int percent = 50)
    {
        return UnityEngine.Random.Range(0, 100) < percent;
    }

    /// <summary>
    /// True in any of the three garden scenes (earth, sky, wonderland).
    /// </summary>
    public static bool IsInSimulationScene()
    {
        string scene = SceneManager.GetActiveScene().name;
        return scene == GameConsts.DEFAULT_SCENE_SIMULATION_NAME || scene == GameConsts.DEFAULT_SCENE_SIMULATION_SKY_NAME || scene == GameConsts.DEFAULT_SCENE_SIMULATION_WONDERLAND_NAME;
    }

    public static bool IsInMatch3Scene()
    {
        return SceneManager.GetActiveScene().name == GameConsts.DEFAULT_SCENE_GAME_NAME;
    }

    /// <summary>
    /// The folder the game writes its own files to (the shared e-card pictures).
    /// </summary>
    public static string SavePath
    {
        get { return Application.persistentDataPath; }
    }

    /// <summary>
    /// The local clock in seconds since 1970.
    /// </summary>
    public static int getCurrentTimeSecondLocalTime()
    {
        return (int)(DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds;
    }

    /// <summary>
    /// Splits minutes into days, hours and minutes; isTwoDigit pads each to two digits.
    /// </summary>
    public static void formatTimeDDHHMM(int minutes, ref string day, ref string hour, ref string minute, bool isTwoDigit)
    {
        string format = isTwoDigit ? "00" : "0";
        day = (minutes / 1440).ToString(format);
        hour = (minutes % 1440 / 60).ToString(format);
        minute = (minutes % 60).ToString(format);
    }

    private const string USED_OFFER_KEY = "UsedLocalOffer";

    /// <summary>
    /// Keeps an offer under key: its string, and when it ends under key + "EndDate".
    /// </summary>
    public static void SaveOffer(Offer offer, string key)
    {
        PlayerPrefs.SetString(key, offer.OfferString);
        PlayerPrefs.SetString(key + "EndDate", offer.EndDate.ToBinary().ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Keeps GameConsts.UsedLocalOffer, the one-time offers already shown; LoadUsedOffer reads it back.
    /// </summary>
    public static void SaveUsedOffer()
    {
        PlayerPrefs.SetString(USED_OFFER_KEY, string.Join("|", GameConsts.UsedLocalOffer));
        PlayerPrefs.Save();
    }

    public static void LoadUsedOffer()
    {
        string saved = PlayerPrefs.GetString(USED_OFFER_KEY, string.Empty);
        GameConsts.UsedLocalOffer = saved == string.Empty ? new List<string>() : new List<string>(saved.Split('|'));
    }

    /// <summary>
    /// The coming local midnight in seconds since 1970, on the clock of getCurrentTimeSecondLocalTime.
    /// </summary>
    public static int getTomorrowTimeSecond()
    {
        return (int)(DateTime.Today.AddDays(1) - new DateTime(1970, 1, 1)).TotalSeconds;
    }

    /// <summary>
    /// Splits seconds into hours, minutes and seconds; isTwoDigit pads each to two digits.
    /// </summary>
    public static void formatTimeHHMM(long seconds, ref string hours, ref string minutes, ref string secs, bool isTwoDigit)
    {
        string format = isTwoDigit ? "00" : "0";
        hours = (seconds / 3600).ToString(format);
        minutes = (seconds % 3600 / 60).ToString(format);
        secs = (seconds % 60).ToString(format);
    }

    /// <summary>
    /// "rrggbb" to an opaque colour: "ff7500" is (1, 0.46, 0).
    /// </summary>
    public static Color ConvertHexToColor(string hex)
    {
        int rgb = Convert.ToInt32(hex, 16);
        return new Color(((rgb >> 16) & 255) / 255f, ((rgb >> 8) & 255) / 255f, (rgb & 255) / 255f);
    }
}
