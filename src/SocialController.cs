using GetSocialSdk.Ui;

/// <summary>
/// Opens the social service's views.
/// </summary>
public class SocialController : MonoSingleton<SocialController>
{
    public const string DISCUSSION_FEED = "discussion";

    public void ShowDiscussionView()
    {
        GetSocialUi.CreateActivityFeedView(DISCUSSION_FEED).Show();
    }
}
