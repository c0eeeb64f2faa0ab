using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Visitors;

public class VisitorTests : VisitorScene
{
    static VisitorReviewItemController Row(PanelVisitorController panel, int i)
    {
        return panel.contain.GetChild(i).GetComponent<VisitorReviewItemController>();
    }

    [Fact] // the panel lists the garden's reviews and adds the new visitors' ratings to the total, then hides behind the closed dialog with the new-visitor badge on.
    public void VisitorPanelListsTheReviews()
    {
        PutReviews(4, 2);
        PanelVisitorController panel = VisitorDialog();
        RunSeconds(4f);

        Assert.Equal(2, panel.contain.childCount);
        Assert.Equal(("name0", "7", "nice"), (Row(panel, 0).txtName.text, Row(panel, 0).txtLevel.text, Row(panel, 0).txtComment.text));
        Assert.Equal("6", panel.txtTotalRating.text);
        Assert.False(panel.gameObject.activeSelf);
        Assert.True(DialogVisitorAndFriendController.Instance.notyBadge.activeSelf);
        Assert.False(DialogVisitorAndFriendController.Instance.ratingRewardDialog.activeSelf);
        ReloadSave();
        Assert.Equal((2, 6), (PlayerData.Current.listIdVisitorSeen.Count, PlayerData.Current.totalRating));
    }

    [Fact] // 45 reviews: 30 at first, 15 more on the next page, then none.
    public void ReviewsArePagedThirtyAtATime()
    {
        PutReviews(new int[45]);
        PanelVisitorController panel = VisitorDialog();
        DialogVisitorAndFriendController.Instance.Open();
        RunSeconds(1.5f);
        Assert.Equal(30, panel.contain.childCount);
        panel.LoadVisitor();
        Assert.Equal(45, panel.contain.childCount);
        panel.LoadVisitor();
        Assert.Equal(45, panel.contain.childCount);
        Assert.Equal(45, Singleton<FirebaseManager>.Instance.numberOfNewVisitor);
    }

    [Theory] // A rating of n shows n hearts, at most all five.
    [InlineData(0, 0)]
    [InlineData(3, 3)]
    [InlineData(9, 5)]
    public void HeartsFollowTheRating(int rating, int hearts)
    {
        PutReviews(rating);
        PanelVisitorController panel = VisitorDialog();
        DialogVisitorAndFriendController.Instance.Open();
        RunSeconds(1.5f);
        Assert.Equal(hearts, System.Array.FindAll(Row(panel, 0).listHeart, h => h.gameObject.activeSelf).Length);
    }

    [Fact] // The badge and the rating count only the first time a visitor is listed; add-friend is hidden for a friend and once pressed.
    public void BadgeOnceAndAddFriend()
    {
        PutReviews(3, 3);
        PlayerData.Current.listFriendId.Add("v1");
        PanelVisitorController panel = VisitorDialog();
        DialogVisitorAndFriendController.Instance.Open();
        RunSeconds(1.5f);
        Assert.True(Row(panel, 0).badge.activeSelf && Row(panel, 1).badge.activeSelf);
        Assert.True(Row(panel, 0).btnAdd.gameObject.activeSelf);
        Assert.False(Row(panel, 1).btnAdd.gameObject.activeSelf);

        Row(panel, 0).OnTouchAddFriend();
        Assert.False(Row(panel, 0).btnAdd.gameObject.activeSelf);
        Assert.Contains("v0", PlayerData.Current.listFriendId);

        panel.ReloadVisitor();
        RunSeconds(1.5f);
        Assert.Equal(2, panel.contain.childCount);
        Assert.False(Row(panel, 0).badge.activeSelf);
        Assert.False(Row(panel, 0).btnAdd.gameObject.activeSelf);
        Assert.Equal(0, Singleton<FirebaseManager>.Instance.numberOfNewVisitor);
        Assert.Equal(6, PlayerData.Current.totalRating);
    }

    [Theory] // Offline the discussion button is off and the message shows; online a press opens the discussion view.
    [InlineData(NetworkReachability.NotReachable, false)]
    [InlineData(NetworkReachability.ReachableViaCarrierDataNetwork, true)]
    public void ConnectionCheck(NetworkReachability reachability, bool online)
    {
        EngineHost.SetReachability(reachability);
        PanelVisitorController panel = VisitorDialog();
        Assert.Equal(online, panel.btnDiscussion.interactable);
        Assert.Equal(!online, panel.txtConnectionFailed.gameObject.activeSelf);
        panel.btnDiscussion.onClick.Invoke();
        Assert.Equal(SocialController.DISCUSSION_FEED, Assert.Single(GetSocialSdk.Ui.GetSocialUi.ShownViews));
    }

    [Theory] // At the week's end the reward dialog waits until no dialog and no unbox is showing.
    [InlineData(true, false)]
    [InlineData(false, true)]
    public void WeeklyRewardWaitsForDialogAndUnbox(bool dialogShowing, bool unbox)
    {
        PanelVisitorController panel = VisitorDialog();
        DialogVisitorAndFriendController.Instance.Open();
        DialogVisitorAndFriendController.Instance.ResetListRatingReward();
        PlayerData.Current.weekendTime = GameUtils.getCurrentTimeSecondLocalTime() - 1;
        if (dialogShowing)
        {
            Make<Dialog>();
        }
        MonoSingleton<SimulationInstanceBehaviour>.Instance.IsShowingUnbox = unbox;
        RunSeconds(4f);
        GameObject rewardDialog = DialogVisitorAndFriendController.Instance.ratingRewardDialog;
        Assert.False(rewardDialog.activeSelf);

        AppManager.mCurrentActiveDialog = null;
        MonoSingleton<SimulationInstanceBehaviour>.Instance.IsShowingUnbox = false;
        EngineHost.Run(1);
        Assert.True(rewardDialog.activeSelf);
    }

    [Theory] // Visit: the button rests 2 s under the loading overlay; a known player's garden loads, an unknown one drops the overlay.
    [InlineData(true, "State_FriendZone2")]
    [InlineData(false, "State_Simulation")]
    public void VisitLoadsTheGarden(bool known, string scene)
    {
        PutReviews(5);
        if (known)
        {
            GameServer.SetValue("players/v0", new PlayerData { GardenTypeId = 1 });
        }
        PanelVisitorController panel = VisitorDialog();
        LoadingScreen();
        DialogVisitorAndFriendController.Instance.Open();
        RunSeconds(1.5f);
        Row(panel, 0).OnTouchVisit();
        Assert.False(Row(panel, 0).btnVisit.interactable);
        Assert.True(DialogVisitorAndFriendController.Instance.loadingOverlay.activeSelf);
        RunSeconds(0.1f);
        Assert.Equal(known, DialogVisitorAndFriendController.Instance.loadingOverlay.activeSelf);
        RunSeconds(2f);
        Assert.Equal(scene, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        if (!known)
        {
            Assert.True(Row(panel, 0).btnVisit.interactable);
        }
    }
}
