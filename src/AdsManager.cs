/*
 * Wraps the Tapdaq SDK to load and show rewarded videos and interstitials. It caps rewarded views
 * per day, with the count kept in PlayerPrefs, and separately caps views requested with
 * AdsId.moreTurns. Start initialises the SDK, restores the daily count and reset time, and
 * requests both ad kinds, while OnEnable and OnDisable attach and detach the SDK callbacks that
 * report results. A rewarded show stores the caller's success and failure handlers in shared
 * fields that the AdClosed or AdError callback later consumes, so one request's handlers are held
 * at a time. When a rewarded video is not ready, a short retry loop of loads starts, and
 * interstitials are shown by coroutines that first wait for reward popups and dialogs to clear.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AdsManager : Singleton<AdsManager>
{
    public enum CrossPromoGame
    {
        Daily2048,
        FancyDogs,
        FancyCatsSolitaite
    }

    private const string NUM_OF_TIME_SHOW_ADS_KEY = "NUM_OF_TIME_SHOW_ADS_KEY";
    private const string NEXT_TIME_AVAILABLE_KEY = "NEXT_TIME_AVAILABLE";
    private const string REWARDED_AD_TYPE = "REWARD_AD";

    protected string placementIos = "default";
    protected string placementAndroid = "default";

    private bool enableTestMode = false;

    /// <summary>
    /// Daily cap compared against numOfTimeShowAds in GetIsReady; the count rises only on closes
    /// reported with the rewarded ad type.
    /// </summary>
    private int maxRewardAdsPerDay = 12;
    private int numOfTimeShowAds = 0;
    /// <summary>
    /// Counts shows requested with AdsId.moreTurns; it is not written to PlayerPrefs, so it
    /// restarts at zero on each launch as well as at the daily reset.
    /// </summary>
    [HideInInspector]
    public int numOfTimeShowAdsInMatch3 = 0;
    private int maxAdsCanWatchInMatch3 = 3;
    private Action onFinishedWatchVideo;
    private Action onFailedWatchVideo;
    protected string currentPlacement;
    private Tapdaq.TDNativeAd crossPromoAds;
    private CrossPromoGame currentCrossPromo;
    public List<Sprite> CrossPromoBanner;
    /// <summary>
    /// Local-time second at which the daily counters reset, persisted under
    /// NEXT_TIME_AVAILABLE_KEY.
    /// </summary>
    private int nextDay;
    /// <summary>
    /// Handlers for the current rewarded request, filled by ShowRewardedVideoAds and cleared by the
    /// SDK callbacks.
    /// </summary>
    protected Action OnSucces, OnFailed, OnStart;
    /// <summary>
    /// Handle of the interstitial polling coroutine, kept so LoadFullScreen can stop an earlier
    /// one.
    /// </summary>
    private Coroutine LoadFullScreenCouroutine;
    /// <summary>
    /// Load attempts made by the current retry loop; ReloadAds resets it to zero.
    /// </summary>
    protected int NumberLoad = 0;


    void InitTapdaq()
    {
        // currentPlacement takes the Android placement value, and every later SDK call in this
        // class uses it.
        currentPlacement = placementAndroid;
        Tapdaq.AdManager.Init();
        numOfTimeShowAds = PlayerPrefs.GetInt(NUM_OF_TIME_SHOW_ADS_KEY, 0);
        // With no saved reset time the default is now, so on first run the CheckTimeLimit call
        // below resets the counters and schedules the next reset.
        nextDay = PlayerPrefs.GetInt(NEXT_TIME_AVAILABLE_KEY, GameUtils.getCurrentTimeSecondLocalTime());
        // Runs after the saved count is read so a count left from an earlier day is zeroed rather
        // than carried over.
        CheckTimeLimit();
        Tapdaq.AdManager.LoadInterstitial(currentPlacement);
        Tapdaq.AdManager.LoadRewardedVideo(currentPlacement);
    }

    private void Start()
    {
        InitTapdaq();
    }

    private void OnEnable()
    {
        InitCallbacks();
    }

    private void OnDisable()
    {
        RemoveCallbacks();
    }

    /// <summary>
    /// Paired with RemoveCallbacks in OnDisable so the handlers are not added twice when the object
    /// is re-enabled.
    /// </summary>
    void InitCallbacks()
    {
        // Adding events which are dispatched at certain points in the ad lifecycle
        Tapdaq.TDCallbacks.AdAvailable += TDCallbacks_AdAvailable;
        Tapdaq.TDCallbacks.AdClosed += TDCallbacks_AdClosed;
        Tapdaq.TDCallbacks.AdError += TDCallbacks_AdError;
    }

    void RemoveCallbacks()
    {
        Tapdaq.TDCallbacks.AdAvailable -= TDCallbacks_AdAvailable;
        Tapdaq.TDCallbacks.AdClosed -= TDCallbacks_AdClosed;
        Tapdaq.TDCallbacks.AdError -= TDCallbacks_AdError;
    }

    private void TDCallbacks_AdError(Tapdaq.TDAdEvent obj)
    {
        // Each callback is cleared after it runs, and the success handler when the request fails, so a
        // later event can't call a stale handler from an earlier request.
        OnSucces = null;
        if (OnFailed != null)
        {
            OnFailed();
            OnFailed = null;
        }
    }
    private void TDCallbacks_AdClosed(Tapdaq.TDAdEvent obj)
    {
        // The reload runs on every close, whether or not a success handler was set; only a rewarded
        // video's close counts toward the daily cap.
        if (OnSucces != null)
        {
            OnSucces();
            OnSucces = null;
        }
        if (obj.adType == REWARDED_AD_TYPE)
        {
            OnShowRewardAdsDone();
        }
        ReloadAds();
    }

    private void TDCallbacks_AdAvailable(Tapdaq.TDAdEvent e)
    {
    }

    public void OnApplicationPause(bool pause)
    {
        if (pause)
        {
        }
        else
        {
            // On resume the day boundary is checked again, since the app may have been paused
            // across the reset time.
            CheckTimeLimit();
        }
    }

    /// <summary>
    /// When GetIsReady refuses, onFailed runs at once and no handlers are stored. onStart runs
    /// right after the show request rather than from an SDK event, while onSuccess or onFailed run
    /// later from AdClosed or AdError.
    /// </summary>
    public void ShowRewardedVideoAds(AdsId id, Action onSuccess, Action onFailed = null, Action onStart = null)
    {
        if (!GetIsReady(id))
        {
            if (onFailed != null)
            {
                onFailed();
            }
            return;
        }
        // The match-3 counter rises as soon as GetIsReady passes, before the readiness check
        // below, so a show that fails there is still counted.
        if (id == AdsId.moreTurns)
        {
            numOfTimeShowAdsInMatch3++;
        }

        if (!Tapdaq.AdManager.IsRewardedVideoReady(currentPlacement))
        {
            if (onFailed != null)
            {
                onFailed();
            }
            ReloadAds();
            return;
        }

        // Overwrites any handlers left by an earlier request that never received a callback.
        OnSucces = onSuccess;
        OnFailed = onFailed;
        OnStart = onStart;
        Tapdaq.AdManager.ShowRewardVideo(currentPlacement);
        if (onStart != null)
        {
            onStart();
        }
    }

    private void InvokeShowAdsLated()
    {

    }

    public void SetAction(Action action)
    {
        onFinishedWatchVideo = action;
    }

    /// <summary>
    /// With the defaults, after 12 rewarded closes today, or for moreTurns after 3 such shows, this
    /// returns false even with a video loaded. Offline it returns false without reloading, while a
    /// missing video also starts ReloadAds.
    /// </summary>
    public bool GetIsReady(AdsId id)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        if (Tapdaq.AdManager.IsRewardedVideoReady(currentPlacement))
        {
            if (id == AdsId.moreTurns && numOfTimeShowAdsInMatch3 >= maxAdsCanWatchInMatch3)
            {
                return false;
            }

            if (numOfTimeShowAds < maxRewardAdsPerDay)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        ReloadAds();
        return false;
    }

    public void ReloadAds()
    {
        NumberLoad = 0;
        // Invoke calls use the method name as a string, so renaming InVokeReload needs these
        // strings changed too.
        CancelInvoke("InVokeReload");
        if (!Tapdaq.AdManager.IsRewardedVideoReady(currentPlacement))
        {
            // First attempt after 0.2 s, then every second, only if no rewarded video is ready
            // yet.
            InvokeRepeating("InVokeReload", 0.2f, 1f);
        }

    }

    /// <summary>
    /// Trace: ticks one to five each issue a load and raise NumberLoad from 0 to 5; on the sixth
    /// tick 5 &gt; 4 stops the loop, so one ReloadAds call makes at most five loads unless a video
    /// becomes ready first.
    /// </summary>
    void InVokeReload()
    {
        if (Tapdaq.AdManager.IsRewardedVideoReady(currentPlacement) || NumberLoad > 4)
        {
            CancelInvoke("InVokeReload");
        }
        else
        {
            NumberLoad++;
            Tapdaq.AdManager.LoadRewardedVideo(currentPlacement);
        }
    }

    /// <summary>
    /// Once the current time reaches nextDay, both counters reset and the next boundary is saved
    /// together with the zeroed count.
    /// </summary>
    private void CheckTimeLimit()
    {
        if (GameUtils.getCurrentTimeSecondLocalTime() >= nextDay)
        {
            numOfTimeShowAds = 0;
            numOfTimeShowAdsInMatch3 = 0;
            nextDay = GameUtils.getTomorrowTimeSecond();
            PlayerPrefs.SetInt(NEXT_TIME_AVAILABLE_KEY, nextDay);
            PlayerPrefs.SetInt(NUM_OF_TIME_SHOW_ADS_KEY, numOfTimeShowAds);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Saved immediately so the count survives a restart; the day boundary is not checked here.
    /// </summary>
    private void OnShowRewardAdsDone()
    {
        numOfTimeShowAds++;
        PlayerPrefs.SetInt(NUM_OF_TIME_SHOW_ADS_KEY, numOfTimeShowAds);
        PlayerPrefs.Save();
    }

    public void ShowFullScreen()
    {
        // Nothing is shown unless this flag is set; WaitToShowAds clears it after showing.
        if (!GameConsts.IsReadyToShowVideoAds)
        {
            return;
        }

        if (Tapdaq.AdManager.IsInterstitialReady(currentPlacement))
        {
            StartCoroutine(WaitToShowAds());
        }
        else
        {
            LoadFullScreen(true);

        }
    }

    IEnumerator WaitToShowAds()
    {
        bool canShow = false;
        while (true)
        {
            if (PlayerData.Current.rewardAcquired != null && PlayerData.Current.rewardAcquired.Count > 0 || AppManager.mCurrentActiveDialog != null)
            {
                // Waits frame by frame while reward popups are pending in PlayerData or a dialog
                // is open.
                yield return null;
            }
            else
            {
                canShow = true;
                break;
            }
        }
        yield return new WaitForSeconds(0.5f);
        // The flag is checked again after the half-second wait and cleared on showing, so if two
        // of these coroutines run, only the first to reach this point shows an ad.
        if (canShow && GameConsts.IsReadyToShowVideoAds)
        {
            Tapdaq.AdManager.ShowInterstitial(currentPlacement);
            GameConsts.IsReadyToShowVideoAds = false;
            GameConsts.NumOfPuzzle = 0;
        }
    }



    /// <summary>
    /// Stops any earlier polling coroutine so only one waits for an interstitial at a time.
    /// </summary>
    protected void LoadFullScreen(bool IsShow = false)
    {
        if (LoadFullScreenCouroutine != null)
        {
            StopCoroutine(LoadFullScreenCouroutine);
        }
        LoadFullScreenCouroutine = StartCoroutine(_LoadFullScreen(IsShow));
    }

    /// <summary>
    /// One load request is issued, then readiness is checked every 1.5 s with no limit on attempts;
    /// with IsShow the ad then goes through WaitToShowAds.
    /// </summary>
    IEnumerator _LoadFullScreen(bool IsShow)
    {
        var wait = new WaitForSeconds(1.5f);
        Tapdaq.AdManager.LoadInterstitial(currentPlacement);
        while (!Tapdaq.AdManager.IsInterstitialReady(currentPlacement))
        {

            yield return wait;
        }
        if (IsShow && Tapdaq.AdManager.IsInterstitialReady(currentPlacement))
        {
            StartCoroutine(WaitToShowAds());
        }
    }

    public void LoadCrossPromo()
    {
       
    }

    public bool IsHaveCrossPromotion()
    {
        return true;
    }

    /// <summary>
    /// Rotates the three banners: the stored value names the game last returned, and the next one
    /// is returned and stored. Stored 0 gives banner index 1 and stores 1. CrossPromoBanner needs
    /// at least three entries, a stored value outside the enum returns null, and the value is set
    /// without PlayerPrefs.Save.
    /// </summary>
    public Sprite GetCrossPromotion()
    {
        switch ((CrossPromoGame)PlayerPrefs.GetInt("LastCrossPromoBanner", 0))
        {
            case CrossPromoGame.Daily2048:
                currentCrossPromo = CrossPromoGame.FancyDogs;
                PlayerPrefs.SetInt("LastCrossPromoBanner", (int)CrossPromoGame.FancyDogs);
                return CrossPromoBanner[1];
            case CrossPromoGame.FancyDogs:
                currentCrossPromo = CrossPromoGame.FancyCatsSolitaite;
                PlayerPrefs.SetInt("LastCrossPromoBanner", (int)CrossPromoGame.FancyCatsSolitaite);
                return CrossPromoBanner[2];
            case CrossPromoGame.FancyCatsSolitaite:
                currentCrossPromo = CrossPromoGame.Daily2048;
                PlayerPrefs.SetInt("LastCrossPromoBanner", (int)CrossPromoGame.Daily2048);
                return CrossPromoBanner[0];
        }
        return null;
    }

    /// <summary>
    /// Opens the store page for the game GetCrossPromotion last picked; before any call that is the
    /// enum's first value.
    /// </summary>
    public void ClickCrossPromotion()
    {
        switch (currentCrossPromo)
        {
            case CrossPromoGame.Daily2048:
                Application.OpenURL("market://details?id=com.tornelin.daily2048");
                break;
            case CrossPromoGame.FancyDogs:
                Application.OpenURL("market://details?id=com.tornelin.fancydogs");
                break;
            case CrossPromoGame.FancyCatsSolitaite:
                Application.OpenURL("market://details?id=com.tornelin.fancycatssolitaire");
                break;
        }
    }
}
