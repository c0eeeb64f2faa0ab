using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The visitors and friends dialog: the visitor panel, the new-visitor badge, the loading overlay shown
/// while a garden visit loads, and the weekly rating rewards.
/// </summary>
public class DialogVisitorAndFriendController : MonoSingleton<DialogVisitorAndFriendController>
{
    public const string RATING_REWARD_CONFIG = "RatingRewardConfig.json";

    public State state = State.Close;

    [Header("UI")]
    public GameObject dialog;
    public GameObject panelVisitor;
    public GameObject notyBadge;
    public GameObject loadingOverlay;

    [Space]
    [Header("Rating reward")]
    public RatingRewardController ratingRewardController;
    public GameObject ratingRewardDialog;
    public Transform ratingRewardContain;
    public GameObject ratingRewardItemPrefab;

    private List<RatingRewardItemController> listRewardItem = new List<RatingRewardItemController>();

    public void Open()
    {
        state = State.Open;
        dialog.SetActive(true);
        panelVisitor.SetActive(true);
        notyBadge.SetActive(false);
    }

    public void Close()
    {
        state = State.Close;
        dialog.SetActive(false);
        DisablePanelVisitor();
    }

    public void DisablePanelVisitor()
    {
        panelVisitor.SetActive(false);
    }

    public void EnableNotyBadge()
    {
        notyBadge.SetActive(true);
    }

    public void ShowLoadingOverlay()
    {
        loadingOverlay.SetActive(true);
    }

    public void HideLoadingOverlay()
    {
        loadingOverlay.SetActive(false);
    }

    public void AddFriendFromVisitor(VisitorReview review)
    {
        // The reviewer is already in listFriendId: the friend list is kept with the saved data.
        PlayerData.Save();
    }

    public bool IsEndOfWeeklyEvent()
    {
        return GameUtils.getCurrentTimeSecondLocalTime() >= PlayerData.Current.weekendTime;
    }

    /// <summary>
    /// Starts a new week: the rewards of the config that ships with the game, ending at the next Sunday's
    /// midnight.
    /// </summary>
    public void ResetListRatingReward()
    {
        string json = File.ReadAllText(Path.Combine(Application.streamingAssetsPath, RATING_REWARD_CONFIG));
        var config = JsonUtility.FromJson<RatingRewardConfig>(json);
        PlayerData.Current.currentListRatingReward = new List<RatingReward>(config.listRatingReward);

        DateTime nextSunday = DateTime.Today.AddDays(7 - (int)DateTime.Today.DayOfWeek);
        PlayerData.Current.weekendTime = (int)(nextSunday - new DateTime(1970, 1, 1)).TotalSeconds;
        PlayerData.Save();
    }

    /// <summary>
    /// Shows the rewards of the goals reached this week.
    /// </summary>
    public void OpenRatingRewardDialog()
    {
        // A reload of the visitor panel checks the week again while the rewards are still shown.
        if (ratingRewardDialog.activeSelf)
        {
            return;
        }
        ratingRewardDialog.SetActive(true);
        int total = ratingRewardController.GetTotalMissionComplete();
        for (int i = 0; i < total; i++)
        {
            var item = Instantiate(ratingRewardItemPrefab, ratingRewardContain).GetComponent<RatingRewardItemController>();
            item.LoadUI(PlayerData.Current.currentListRatingReward[i]);
            item.Show();
            listRewardItem.Add(item);
        }
    }

    /// <summary>
    /// The reward dialog's claim button: grants the rewards shown, then a new week starts from rating 0.
    /// </summary>
    public void OnTouchClaimRatingReward()
    {
        for (int i = 0; i < listRewardItem.Count; i++)
        {
            listRewardItem[i].FadeAway();
            Destroy(listRewardItem[i].gameObject, 0.3f);
            GiveReward(PlayerData.Current.currentListRatingReward[i]);
        }
        listRewardItem.Clear();
        PlayerData.Current.totalRating = 0;
        ResetListRatingReward();
        ratingRewardController.Setup();
        MonoSingleton<SimulationInstanceBehaviour>.Instance.UpdateCoinAndDiamond();
        // The dialog hides once the items have faded.
        Invoke("HideRatingRewardDialog", 0.3f);
    }

    void HideRatingRewardDialog()
    {
        ratingRewardDialog.SetActive(false);
    }

    void GiveReward(RatingReward reward)
    {
        switch (reward.rewardType)
        {
            case RatingRewardType.Coin:
                PlayerData.Current.coin += reward.quantity;
                break;
            case RatingRewardType.Diamond:
                PlayerData.Current.diamond += reward.quantity;
                break;
            case RatingRewardType.Food:
                PlayerData.Current.fish += reward.quantity;
                MonoSingleton<SimulationInstanceBehaviour>.Instance.foodBowl.UpdateFoodNumber(PlayerData.Current.fish);
                break;
        }
    }

    public enum State { Open, Close }
}
