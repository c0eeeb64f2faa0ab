// Stands in for the GetSocial SDK's ready-made views (GetSocialUi): records each view the game shows.
using System.Collections.Generic;

namespace GetSocialSdk.Ui
{
    public static class GetSocialUi
    {
        public static readonly List<string> ShownViews = new List<string>();

        public static ActivityFeedViewBuilder CreateActivityFeedView(string feed)
        {
            return new ActivityFeedViewBuilder(feed);
        }
    }

    public class ActivityFeedViewBuilder
    {
        readonly string feed;

        public ActivityFeedViewBuilder(string feed)
        {
            this.feed = feed;
        }

        public bool Show()
        {
            GetSocialUi.ShownViews.Add(feed);
            return true;
        }
    }
}
