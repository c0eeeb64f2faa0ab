using UnityEngine;
using Xunit;

namespace Visitors;

public class RatingRewardTests : VisitorScene
{
    [Fact] // a new player's week gets the goals and rewards of the shipped config and a deadline ahead.
    public void RatingRewardsShowTheWeeksGoals()
    {
        VisitorDialog();
        RatingRewardController rewards = DialogVisitorAndFriendController.Instance.ratingRewardController;
        EngineHost.Run(1);

        Assert.Equal(new[] { "10", "30", "50" }, System.Array.ConvertAll(rewards.listTextGoal, t => t.text));
        string[] shown = System.Array.ConvertAll(rewards.listRewardHolder, h =>
        {
            int type = 0;
            while (!h.rewardItemHolder.GetChild(type).gameObject.activeSelf)
            {
                type++;
            }
            return (RatingRewardType)type + " " + h.txtQuantity.text;
        });
        Assert.Equal(new[] { "Coin 200", "Food 10", "Diamond 5" }, shown);
        Assert.True(PlayerData.Current.weekendTime > GameUtils.getCurrentTimeSecondLocalTime());
        Assert.Matches(@"^\d+d \d+h \d+m$", rewards.txtTimer.text);
    }

    [Fact] // At the week's end the goals reached are shown, and claiming them grants them and starts a new week.
    public void WeekEndRewardsAreClaimed()
    {
        VisitorDialog();
        DialogVisitorAndFriendController dialog = DialogVisitorAndFriendController.Instance;
        dialog.ResetListRatingReward();
        PlayerData.Current.weekendTime = GameUtils.getCurrentTimeSecondLocalTime();
        PlayerData.Current.totalRating = 30;
        RunSeconds(4f);
        Assert.True(dialog.ratingRewardDialog.activeSelf);
        Assert.Equal(2, dialog.ratingRewardContain.childCount);

        dialog.OnTouchClaimRatingReward();
        RunSeconds(0.5f);
        Assert.Equal((200, 10, 0), (PlayerData.Current.coin, PlayerData.Current.fish, PlayerData.Current.diamond));
        Assert.Equal("10", Bowl.txtNum.text);
        Assert.Equal(0, PlayerData.Current.totalRating);
        Assert.False(dialog.IsEndOfWeeklyEvent());
        Assert.False(dialog.ratingRewardDialog.activeSelf);
        Assert.Equal(0, dialog.ratingRewardContain.childCount);
        Assert.Equal("0", dialog.ratingRewardController.txtTotalRating.text);
    }

    [Theory] // The bar is linear between the goals (10, 30, 50 at 0.3, 0.6, 0.9), and past the last goal fills at 110.
    [InlineData(5, 0.15f)]
    [InlineData(20, 0.45f)]
    [InlineData(40, 0.75f)]
    [InlineData(80, 0.95f)]
    public void ProgressBarPieces(int rating, float scale)
    {
        VisitorDialog();
        RatingRewardController rewards = DialogVisitorAndFriendController.Instance.ratingRewardController;
        PlayerData.Current.totalRating = rating;
        rewards.Setup();
        RunSeconds(0.5f);
        Assert.Equal(scale, rewards.progressScaler.localScale.x, 3);
    }

    [Theory] // The countdown shows what is left to the deadline, and 0 at and past it.
    [InlineData(90090, "1d 1h 1m")]
    [InlineData(0, "0d 0h 0m")]
    [InlineData(-600, "0d 0h 0m")]
    public void CountdownToTheDeadline(int left, string text)
    {
        VisitorDialog();
        RatingRewardController rewards = DialogVisitorAndFriendController.Instance.ratingRewardController;
        DialogVisitorAndFriendController.Instance.ResetListRatingReward();
        PlayerData.Current.weekendTime = GameUtils.getCurrentTimeSecondLocalTime() + left;
        rewards.Setup();
        Assert.Equal(text, rewards.txtTimer.text);
    }

    [Theory] // Goals complete: each goal counts once the rating reaches it.
    [InlineData(9, 0)]
    [InlineData(10, 1)]
    [InlineData(49, 2)]
    [InlineData(50, 3)]
    public void GoalsComplete(int rating, int complete)
    {
        VisitorDialog();
        RatingRewardController rewards = DialogVisitorAndFriendController.Instance.ratingRewardController;
        EngineHost.Run(1);
        PlayerData.Current.totalRating = rating;
        Assert.Equal(complete, rewards.GetTotalMissionComplete());
    }
}
