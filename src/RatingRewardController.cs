/*
 * Drives the weekly rating-reward panel: three reward goals from PlayerData's current reward list,
 * a progress bar scaled on X from the total rating, and a countdown to PlayerData's weekendTime.
 * Setup loads the list, asking the dialog controller to rebuild it when it is missing or unset.
 * UpdateUI then copies the three targets into goal1 to goal3 before UpdateProgress reads them.
 * goalRatio1 to goalRatio3 are the bar fractions at which each goal sits. RatingReward and
 * RatingRewardConfig are the serializable reward records.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RatingRewardController : MonoBehaviour
{
    public float goalRatio1;
    public float goalRatio2;
    public float goalRatio3;
    public int goal1;
    public int goal2;
    public int goal3;

    [Space]
    [Header("UI")]
    public RectTransform progressScaler;
    public Text txtTimer;
    public Text txtTotalRating;
    public Text[] listTextGoal;
    public RatingRewardHolder[] listRewardHolder;

    private int rating;
    private List<RatingReward> listCurrentReward;

    void Start()
    {
        Setup();
    }

    public void Setup()
    {
        // UpdateUI starts a repeating timer on each call, so any earlier one is cancelled first to
        // avoid duplicates.
        CancelInvoke();
        listCurrentReward = PlayerData.Current.currentListRatingReward;

        // A first target of 0 is treated as an unset list.
        if (listCurrentReward == null || listCurrentReward.Count < 1 || listCurrentReward[0].targetRating == 0)
        {
            DialogVisitorAndFriendController.Instance.ResetListRatingReward();
            listCurrentReward = PlayerData.Current.currentListRatingReward;
        }

        UpdateUI();
        SetupReward();
    }

    void SetupReward()
    {
        // Holder i shows reward i, so the list needs at least as many entries as there are
        // holders, and UpdateUI also reads at least three.
        for (int i = 0; i < listRewardHolder.Length; i++)
        {
            listRewardHolder[i].reward = listCurrentReward[i];
            listRewardHolder[i].UpdateUI();
        }
    }

    public void UpdateUI()
    {
        for (int i = 0; i < listTextGoal.Length; i++)
        {
            listTextGoal[i].text = listCurrentReward[i].targetRating.ToString();
        }

        goal1 = listCurrentReward[0].targetRating;
        goal2 = listCurrentReward[1].targetRating;
        goal3 = listCurrentReward[2].targetRating;

        if (txtTimer != null)
        {
            GetTimeToSunday();
            InvokeRepeating("GetTimeToSunday", 1f, 60f);
        }

        UpdateProgress();
    }

    /// <summary>
    /// Maps the rating onto the bar piecewise linearly between goal points. With goal1 10, goal2
    /// 30, goalRatio1 0.3 and goalRatio2 0.6, rating 20 takes the second branch: slope 0.3/20 =
    /// 0.015, progress 0.015×10 + 0.3 = 0.45.
    /// </summary>
    public void UpdateProgress()
    {
        rating = PlayerData.Current.totalRating;
        txtTotalRating.text = rating.ToString();
        float slope = 0;
        float progress = 0;
        if (rating < goal1)
        {
            slope = goalRatio1 / goal1;
            progress = slope * rating;
        }
        else if (rating < goal2)
        {
            slope = (goalRatio2 - goalRatio1) / (goal2 - goal1);
            progress = slope * (rating - goal1) + goalRatio1;
        }
        else if (rating < goal3)
        {
            slope = (goalRatio3 - goalRatio2) / (goal3 - goal2);
            progress = slope * (rating - goal2) + goalRatio2;
        }
        else
        {
            slope = (1 - goalRatio3) / (goal3 + goal1);
            progress = slope * (rating - goal3) + goalRatio3;
        }

        progressScaler.DOScaleX(progress, 0.3f);
    }

    void GetTimeToSunday()
    {
        // weekendTime and the current time are in seconds; the difference becomes whole minutes,
        // clamped at 0 once weekendTime has passed.
        int min = (PlayerData.Current.weekendTime - GameUtils.getCurrentTimeSecondLocalTime()) / 60;
        if (min < 0)
        {
            min = 0;
        }
        string day = string.Empty;
        string hour = string.Empty;
        string minute = string.Empty;
        GameUtils.formatTimeDDHHMM(min, ref day, ref hour, ref minute, false);

        txtTimer.text = string.Format("{0}d {1}h {2}m", day, hour, minute);
    }

    /// <summary>
    /// Counts goals reached against goal1 to goal3 as last set by UpdateUI; rating 25 with goals
    /// 10, 30 and 60 gives 1.
    /// </summary>
    public int GetTotalMissionComplete()
    {
        rating = PlayerData.Current.totalRating;
        int result = 0;
        if (rating >= goal1)
        {
            result++;
        }
        if (rating >= goal2)
        {
            result++;
        }
        if (rating >= goal3)
        {
            result++;
        }
        return result;
    }
}

[Serializable]
public class RatingReward
{
    public int targetRating;
    public RatingRewardType rewardType;
    public int quantity;
    public string catType;

    /// <summary>
    /// catType defaults to empty; RatingRewardItemController reads it only for Cat rewards to pick
    /// the prefab.
    /// </summary>
    public RatingReward(int targetRating, RatingRewardType rewardType, int quantity, string catType = "")
    {
        this.targetRating = targetRating;
        this.rewardType = rewardType;
        this.quantity = quantity;
        this.catType = catType;
    }
}

[Serializable]
public class RatingRewardConfig
{
    public RatingReward[] listRatingReward;
}
