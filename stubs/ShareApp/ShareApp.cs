// Stands in for the native share plug-in (the device's share sheet): records each share the game asks for.
using System.Collections.Generic;

public static class ShareApp
{
    public enum ShareAppProvider { NATIVE }

    public class SharedItem
    {
        public ShareAppProvider provider;
        public string title;
        public string message;
        public string imagePath;
        public string url;
    }

    public static readonly List<SharedItem> Shared = new List<SharedItem>();

    public static void Share(ShareAppProvider provider, string title, string message, string imagePath, string url, bool shareWithLink, bool showResult)
    {
        Shared.Add(new SharedItem { provider = provider, title = title, message = message, imagePath = imagePath, url = url });
    }
}
