using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The player's saved data. Current is read from the save (JSON in PlayerPrefs) the first time it
/// is asked for, or is a new player's when there is no save; Save writes it back.
/// </summary>
[Serializable]
public class PlayerData
{
    private const string KEY = "PlayerData";
    private static readonly JsonSerializerOptions mJsonOptions = new JsonSerializerOptions { IncludeFields = true };
    private static PlayerData mCurrent;

    public int level = 1;
    public int exp;
    public int coin;
    public int diamond;
    public int fish;
    public int numOfTimesToFeed;
    public int powerupdestroy;
    public int powerupbreak;
    public int powerupclear;
    public int numberEventGiftCollected;
    // This week's rating: each visitor's rating, added when the review is first listed; 0 again at the weekly claim.
    public int totalRating;
    public int weekendTime;
    public int numofshare;
    public int GardenTypeId;
    public int levelReachInWeek;
    public bool IsCompletedXmasMission;
    public bool IsSpecialMissionExpired;
    public List<int> rewardAcquired = new List<int>();
    public List<GardenInfo> gardens = new List<GardenInfo>();
    // Owned cloths: type -> cloth id -> count.
    public Dictionary<string, Dictionary<string, int>> cloths = new Dictionary<string, Dictionary<string, int>>();
    public List<string> listFriendId = new List<string>();
    public List<string> listIdVisitorSeen = new List<string>();
    // This week's rating goals and rewards; empty until the first week starts.
    public List<RatingReward> currentListRatingReward = new List<RatingReward>();
    public List<SpecialMissionItems> CurrentSpecialMissionActive = new List<SpecialMissionItems>();
    public List<SpecialMissionItems> WaitingForSpecialClaimMission = new List<SpecialMissionItems>();
    // Fish bowls placed in the earth, sky and wonderland gardens.
    public List<FishBowlProp> fishBowls = new List<FishBowlProp>();
    public List<FishBowlProp> fishBowlsSkyGarden = new List<FishBowlProp>();
    public List<FishBowlProp> fishBowlsWonderLand = new List<FishBowlProp>();
    // Names of the cats kept in the item panel.
    public List<string> catsInPanel = new List<string>();

    public static PlayerData Current
    {
        get
        {
            if (mCurrent == null)
            {
                string json = PlayerPrefs.GetString(KEY, "");
                mCurrent = json == "" ? NewPlayer() : JsonSerializer.Deserialize<PlayerData>(json, mJsonOptions);
            }
            return mCurrent;
        }
    }

    public static void Save()
    {
        PlayerPrefs.SetString(KEY, JsonSerializer.Serialize(Current, mJsonOptions));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// A new player has every garden (earth, sky, wonderland), only the first one open, and an empty
    /// list of cloths for each shop type.
    /// </summary>
    private static PlayerData NewPlayer()
    {
        PlayerData data = new PlayerData();
        foreach (ShopType type in Enum.GetValues(typeof(ShopType)))
        {
            data.cloths[type.ToString()] = new Dictionary<string, int>();
        }
        int gardens = GameConsts.NUM_OF_EARTH_GARDEN + GameConsts.NUM_OF_SKY_GARDEN + GameConsts.NUM_OF_WONDERLAND_GARDEN;
        for (int i = 0; i < gardens; i++)
        {
            data.gardens.Add(new GardenInfo { isUnblock = i == 0 });
        }
        return data;
    }
}
