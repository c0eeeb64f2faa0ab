// Stands in for the Tapdaq ads SDK (namespace Tapdaq): AdManager, TDCallbacks, TDAdEvent, TDNativeAd.
// There is no ad network: loading a placement makes its ad ready at once (AdAvailable), showing a ready ad
// consumes it and puts it on screen, where it is closed on the next frame (AdClosed); showing one that is not
// ready raises AdError.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tapdaq
{
    public class TDAdEvent
    {
        public string adType;
    }

    public class TDNativeAd
    {
    }

    public static class TDCallbacks
    {
        public static event Action<TDAdEvent> AdAvailable;
        public static event Action<TDAdEvent> AdClosed;
        public static event Action<TDAdEvent> AdError;

        internal static void RaiseAvailable(TDAdEvent e) { AdAvailable?.Invoke(e); }
        internal static void RaiseClosed(TDAdEvent e) { AdClosed?.Invoke(e); }
        internal static void RaiseError(TDAdEvent e) { AdError?.Invoke(e); }
    }

    public static class AdManager
    {
        const string Interstitial = "INTERSTITIAL";
        const string RewardedVideo = "REWARD_AD";
        static readonly HashSet<string> ready = new HashSet<string>();

        public static void Init()
        {
        }

        public static void LoadInterstitial(string tag) { Load(Interstitial, tag); }
        public static void LoadRewardedVideo(string tag) { Load(RewardedVideo, tag); }
        public static bool IsInterstitialReady(string tag) { return ready.Contains(Interstitial + ":" + tag); }
        public static bool IsRewardedVideoReady(string tag) { return ready.Contains(RewardedVideo + ":" + tag); }
        public static void ShowInterstitial(string tag) { Show(Interstitial, tag); }
        public static void ShowRewardVideo(string tag) { Show(RewardedVideo, tag); }

        // Drops the ads loaded so far (a fresh app start), for the host's part.
        public static void Reset()
        {
            ready.Clear();
        }

        static void Load(string adType, string tag)
        {
            ready.Add(adType + ":" + tag);
            TDCallbacks.RaiseAvailable(new TDAdEvent { adType = adType });
        }

        static void Show(string adType, string tag)
        {
            if (!ready.Remove(adType + ":" + tag))
            {
                TDCallbacks.RaiseError(new TDAdEvent { adType = adType });
                return;
            }
            var view = new GameObject("TapdaqAd");
            UnityEngine.Object.DontDestroyOnLoad(view);
            view.AddComponent<TDAdView>().ad = new TDAdEvent { adType = adType };
        }
    }

    // The ad on screen: the viewer closes it on the next frame.
    internal class TDAdView : MonoBehaviour
    {
        internal TDAdEvent ad;

        void Update()
        {
            Destroy(gameObject);
            TDCallbacks.RaiseClosed(ad);
        }
    }
}
