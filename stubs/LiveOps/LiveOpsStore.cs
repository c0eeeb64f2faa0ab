// Stands in for the live-ops service (the remote event config and the event art it downloads, behind
// LiveOpsManager): a small local store holding the values and images the host's part or a test puts there.
using System.Collections.Generic;
using UnityEngine;

namespace LiveOps
{
    public static class LiveOpsStore
    {
        private static readonly Dictionary<string, string> mValues = new Dictionary<string, string>();
        private static readonly Dictionary<string, Sprite> mImages = new Dictionary<string, Sprite>();

        public static void Reset()
        {
            mValues.Clear();
            mImages.Clear();
        }

        public static void SetValue(string key, string value)
        {
            mValues[key] = value;
        }

        /// <summary>The config value under key, or null when the config has none.</summary>
        public static string GetValue(string key)
        {
            string value;
            return mValues.TryGetValue(key, out value) ? value : null;
        }

        public static void SetImage(string key, Sprite image)
        {
            mImages[key] = image;
        }

        /// <summary>The downloaded image under key, or null when it has not arrived.</summary>
        public static Sprite GetImage(string key)
        {
            Sprite image;
            return mImages.TryGetValue(key, out image) ? image : null;
        }
    }
}
