/*
 * Holds mission state that the game shares through static fields: per-type progress counters,
 * lists of regular and special missions in their current, active and awaiting-claim stages, and
 * PlayerPrefs key names. GetMissionTime turns a mission's type into a stored count read from
 * PlayerPrefs. The nested enums name the subtypes that photo, garden, unbox, toy, social, collect
 * and piece missions refer to. Being static, every scene reads and edits the same values, which
 * start from these initialisers on each launch.
 */
using UnityEngine;
using System.Collections.Generic;

public static class MissionValue
{
    public static bool IsFirstTimePlayGame = false;
    /// <summary>
    /// Counters start at zero on each launch; no code in this class reads or changes them.
    /// </summary>
    public static int CurrentTimeUnbox = 0;
    public static int CurrentFeedCats = 0;
    public static int CurrentTimeLevelUp = 0;
    public static int CurrentTimeDress = 0;
    public static int CurrentTimeEarnCoins = 0;
    public static int CurrentTimeFishing = 0;
    public static int CurrentTimeTapCat = 0;
    public static int CurrentTimeTookPhoto = 0;
    public static int CurrentTimeToy = 0;
    public static int CurrentTimeUnlockGarden = 0;
    public static int CurrentTimeCollect = 0;
    public static int CurrentTimeCollectPiece = 0;
    public static int CurrentTimeCreatePiece = 0;
    public static int CurrentTimeEarnStars = 0;

    /// <summary>
    /// Regular missions in three stages; since the lists are static, every caller sees and edits
    /// the same list instances.
    /// </summary>
    public static List<MissionItems> currentMission = new List<MissionItems>();
    public static List<MissionItems> currentMisionActive = new List<MissionItems>();
    public static List<MissionItems> waitingForClaim = new List<MissionItems>();

    /// <summary>
    /// Special missions use the same three stages; XmasPopup.OnExpried clears the active and
    /// awaiting-claim lists when that event ends.
    /// </summary>
    public static List<SpecialMissionItems> currentSpecialMission = new List<SpecialMissionItems>();
    public static List<SpecialMissionItems> currentSpecialMissionActive = new List<SpecialMissionItems>();
    public static List<SpecialMissionItems> waitingForSpecialClaim = new List<SpecialMissionItems>();

    /// <summary>
    /// PlayerPrefs key names, held as non-const static strings; no code in this class reads them.
    /// </summary>
    public static string prefUnbox = "timePrefUnbox";
    public static string prefLevelUp = "timePrefLevelUp";
    public static string prefDress = "timePrefDress";
    public static string prefEarnCoins = "timeprefEarnCoins";
    public static string prefFising = "timeprefFising";
    public static string prefTapCat = "timePrefTapCat";
    public static string prefTookPhoto = "timePrefTookPhoto";
    public static string prefToy = "timePrefToy";
    public static string prefUnlockGarden = "timePrefUnlockGarden";
    public static string prefFeedCats = "timePrefFeedCats";
    public static string prefCollect = "timePrefCollects";
    public static string prefCollectPiece = "timePrefCollectPieces";
    public static string prefCreatePiece = "timePrefCreatePieces";
    public static string prefEarnStars = "timePrefEarnStars";

    /// <summary>
    /// Picks a PlayerPrefs key from the item's mission type and returns the stored int, which
    /// PlayerPrefs.GetInt gives as 0 for a key never set. For example a Fishing item returns the
    /// value saved under CurrentTimeFishing, and any type without a case returns 0 without touching
    /// PlayerPrefs.
    /// </summary>
    public static int GetMissionTime(MissionItems item)
    {
        switch (item.misionType)
        {
            case MissionsType.EarnCoins: return PlayerPrefs.GetInt("CurrentTimeEarnCoins");
            case MissionsType.Dress: return PlayerPrefs.GetInt("CurrentTimeDress");
            case MissionsType.FeedCats: return PlayerPrefs.GetInt("CurrentFeedCats");
            case MissionsType.Fishing: return PlayerPrefs.GetInt("CurrentTimeFishing");
            case MissionsType.LevelUp: return PlayerPrefs.GetInt("CurrentTimeLevelUp");
            case MissionsType.TapCat: return PlayerPrefs.GetInt("CurrentTimeTapCat");
            case MissionsType.TookPhotos: return PlayerPrefs.GetInt("CurrentTimeTookPhoto");
            case MissionsType.Toy: return PlayerPrefs.GetInt("CurrentTimeToy");
            case MissionsType.Unbox: return PlayerPrefs.GetInt("CurrentTimeUnbox");
            case MissionsType.UnlockGarden: return PlayerPrefs.GetInt("CurrentTimeUnlockGarden");
            case MissionsType.Collect: return PlayerPrefs.GetInt("CurrentTimeCollect");
            default: return 0;
        }
    }
    
    /// <summary>
    /// As the first member None has value 0, so an unset field of this enum reads as None; the same
    /// holds for each enum down to CollectType.
    /// </summary>
    public enum TookPhotoType
    {
        None,
        SleepingCat,
        EattingCat,
        hungryCat,
        TalkingCat,
        ChasingCat,
        TalkingCats,
        GiantCats,
        XmassTree
    }

    public enum GardenType
    {
        None,
        RedLeveasGarden,
        FrozenBamBooGarden,
        GalaxyGarden,
        CandyGarden,
        SkyLand,
        SpaceStation,
        Crystal,
        WonderLand,
        ChessPlayground,
        RoseCastle
    }

    public enum UnboxType
    {
        None,
        Time,
        Hat,
        Neck,
        Face,
        Wing,
        CommonBox,
        RareBox,
        LegenDary
    }

    public enum ToyType
    {
        None,
        Bone,
        Mouse,
        Chili,
        GiantDonut,
        Ball,
        Carrot,
        Candy,
        Firework,
        MusicBox,
        Chocolate,
        Cupcake
    }

    public enum LikeSocialType
    {
        None,
        Facebook,
        Twitter,
    }

    public enum CollectType
    {
        None,
        SolidBulbs,
        SolidBalls,
        SolidBells,
        StripedBalls,
        StripedBells,
        StripedBulbs,
        DotsBalls,
        DotsBells,
        DotsBulbs,
        Weaths,
        ColorBombs,
        CommonBoxes,
        RareBoxes,
        LegendaryBoxes,
        Stars,
        SolidPines,
        NormalHeart,
        SolidBow,
        StripedPines,
        StripedHeart,
        StripedBows,
        DotsBows,
        BorderedHeart,
        DotsPines,        
        Leaf,
        Ecards,
        EasterEgg
    }
    
    /// <summary>
    /// Orange to Yellow follow Green implicitly as 2 to 5. Because None is -2, a
    /// default-initialised field of this type is 0, which is Blue rather than None.
    /// </summary>
    public enum CollectPieceType
    {
        None = -2,
        Blue = 0,
        Green = 1,
        Orange,
        Red,
        White,
        Yellow
    }
    
    /// <summary>
    /// The explicit values 3 to 5 let casts from those ints land on a member; a default-initialised
    /// value of 0 matches no named member, so None has to be assigned as -2.
    /// </summary>
    public enum CreatePieceType
    {
        None = -2,
        Striped = 3,
        Bordered = 4,
        Rainbow = 5
    }
}
