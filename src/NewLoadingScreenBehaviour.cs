/*
 * Runs a full-screen loading overlay that survives scene loads. A load call fills the overlay with
 * random content and fades it in. A coroutine then leaves the current scene through an empty
 * holding scene, clears pooled data, loads the target and fades out. RandomEverything shows a
 * cross-promotion banner on every fourth showing, and otherwise a fun fact, sticker or tutorial on
 * a random background colour. A separate entry point favours a baking-mode tutorial. PlayerPrefs
 * keeps how often that tutorial appeared and which promotion banner came last.
 */
using System;
using DG.Tweening;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class NewLoadingScreenBehaviour : Singleton<NewLoadingScreenBehaviour>
{
    /// <summary>
    /// PlayerPrefs key counting the baking tutorial's appearances; read in
    /// LoadSceneWithTutorialForBackingMode and raised in ShowTutorialForBakingMode.
    /// </summary>
    private const string TIME_OF_SHOW_BAKING_TUT = "TIME_OF_SHOW_BAKING_TUT";
    public Canvas Canvas;
    public CanvasGroup canvasGroup;

    [Header("Tutorial")] public GameObject tutorialObj;
    public GameObject[] tutorials;
    public GameObject tutorialForBakingMode;
    [Header("Sticker")] public Image sticker;
    public Sprite[] listSticker;
    [Header("Fun Fact & Loading")] public Text txtFunfact;
    public Text txtLoading;
    public int numOfFunfact;
    [Header("Background Color")] public Image background;
    public Color[] listColor;
    [Header("Background Color")] public Transform CrossPromo;
    public Image Banner, Store, SearchBar;
    public Text SearchText;
    public Sprite IosStore, GPStore, DailyChallenges, FancyDogs, FancyCatSolitaire;

    /// <summary>
    /// The scene load in progress; each coroutine reassigns it first for the holding scene and then
    /// for the target.
    /// </summary>
    private AsyncOperation async;

    private int shownTurn; // counts the times shown, to decide when to show the cross promo

    // The overlay runs the load across scenes, so it is kept from the start.
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Chooses overlay content, with funfactPercent as the fun-fact chance on non-promotion turns.
    /// Example: calls one to three pick random content, and the fourth shows the promotion and
    /// resets the counter to 0, so the cycle repeats. Only non-promotion turns randomise the
    /// background, because ShowCrossPromo sets a fixed colour.
    /// </summary>
    public void RandomEverything(int funfactPercent)
    {
        shownTurn++;
        if (shownTurn % 4 == 0)
        {
            ShowCrossPromo();
            shownTurn = 0;
        }
        else
        {
            CrossPromo.gameObject.SetActive(false);
            if (GameUtils.randomPercent(funfactPercent))
            {
                ShowFunfact();
                ShowSticker();
            }
            else
            {
                ShowLoading();
                // Without a fact, either a sticker or a tutorial goes with the loading text,
                // chosen by GameUtils.randomPercent with its default argument.
                if (GameUtils.randomPercent())
                {
                    ShowSticker();
                }
                else
                {
                    ShowTutorial();
                }
            }

            RandomBackgroundColor();
        }
    }

    /// <summary>
    /// Hides the sticker, tutorials and fun fact and shows the banner on listColor[3], so listColor
    /// needs at least four entries. The stored key moves round three values: unset or the first
    /// value goes to the second, the second goes to the third, and anything else goes back to the
    /// first. The banner and search text are set to match.
    /// </summary>
    public void ShowCrossPromo()
    {
        sticker.gameObject.SetActive(false);
        tutorialObj.SetActive(false);
        tutorialForBakingMode.gameObject.SetActive(false);
        txtFunfact.gameObject.SetActive(false);
        CrossPromo.gameObject.SetActive(true);
        background.color = listColor[3];
        Store.sprite = GPStore;
        if (PlayerPrefs.GetString("LastCrossPromoLoading", "2048") == "2048")
        {
            Banner.sprite = FancyDogs;
            SearchText.text = "Fancy Dogs";
            PlayerPrefs.SetString("LastCrossPromoLoading", "FancyDogs");
        }
        else if (PlayerPrefs.GetString("LastCrossPromoLoading", "2048") == "FancyDogs")
        {
            Banner.sprite = FancyCatSolitaire;
            SearchText.text = "Fancy Cats Solitaire";
            PlayerPrefs.SetString("LastCrossPromoLoading", "FancyCatsSolitaire");
        }
        else
        {
            Banner.sprite = DailyChallenges;
            SearchText.text = "2048 Daily Challenges";
            PlayerPrefs.SetString("LastCrossPromoLoading", "2048");
        }
    }

    /// <summary>
    /// Reads the key that ShowCrossPromo wrote after choosing its banner, so the store page opened
    /// matches the banner last shown; before any promotion, the default leads to the first branch.
    /// </summary>
    public void RedirectToStore()
    {
        if (PlayerPrefs.GetString("LastCrossPromoLoading", "2048") == "2048")
        {
            Application.OpenURL("market://details?id=com.tornelin.daily2048");
        }
        else if (PlayerPrefs.GetString("LastCrossPromoLoading", "2048") == "FancyDogs")
        {
            Application.OpenURL("market://details?id=com.tornelin.fancydogs");
        }
        else
        {
            Application.OpenURL(
            "market://details?id=com.tornelin.fancycatssolitaire");
        }

    }

    /// <summary>
    /// Content is chosen and memory freed before the fade, so the overlay is already filled when it
    /// appears; the load only starts once the 0.5 second fade-in completes.
    /// </summary>
    public void LoadScene(string nextScene, int showFunfactPercent = 50)
    {   
        txtLoading.text = Singleton<GameText>.Instance.TEXT_LOADING;
        RandomEverything(showFunfactPercent);
        Resources.UnloadUnusedAssets();
        GC.Collect();
        FadeIn(() =>
        {
            StartCoroutine(_Load(nextScene));
        });
    }

    /// <summary>
    /// Works like LoadScene with a fixed 50 percent fact chance, but frees no memory before the
    /// fade.
    /// </summary>
    public void LoadAndDestroyScene(string nextScene)
    {
        txtLoading.text = Singleton<GameText>.Instance.TEXT_LOADING;
        RandomEverything(50);
        FadeIn(() =>
        {
            StartCoroutine(_LoadScene(nextScene));
        });
    }

    /// <summary>
    /// The counter is raised inside ShowTutorialForBakingMode, so stored counts 0, 1 and 2 always
    /// show the baking tutorial. From the fourth such load on, Range(0, 100) &lt; 20 gives a
    /// one-in-five chance. Those paths skip RandomEverything, so the promotion turn counter and the
    /// background colour stay unchanged.
    /// </summary>
    public void LoadSceneWithTutorialForBackingMode(string nextScene)
    {
        txtLoading.text = Singleton<GameText>.Instance.TEXT_LOADING;
        int timeOfShowBakingTut = PlayerPrefs.GetInt(TIME_OF_SHOW_BAKING_TUT, 0);
        if (timeOfShowBakingTut < 3)
        {
            ShowTutorialForBakingMode();
        } else if (UnityEngine.Random.Range(0, 100) < 20)
        {
            ShowTutorialForBakingMode();
        }
        else
        {
            RandomEverything(65);
        }

        Resources.UnloadUnusedAssets();
        GC.Collect();
        FadeIn(() =>
        {
            StartCoroutine(_Load(nextScene));
        });
    }
    
    /// <summary>
    /// Loading the holding scene in Single mode unloads the current scene before the target loads.
    /// Pool data is cleared on every load except one from the simulation scene to a scene other
    /// than State_Game. LoadSceneAsync without a mode defaults to Single, so this runs the same
    /// steps as _Load.
    /// </summary>
    private System.Collections.IEnumerator _LoadScene(string nextScene)
    {
        bool fromSimulation = GameUtils.IsInSimulationScene();
        async = SceneManager.LoadSceneAsync("State_Empty", LoadSceneMode.Single);

        while (!async.isDone)
        {
            yield return null;
        }

        if (fromSimulation)
        {
            if (nextScene == "State_Game")
            {
                GlobalObjectPool.Instance.RemoveDataJsonCalled();
                GlobalObjectPool.Instance.RemoveDataObjectCalled();
            }
        }
        else
        {
            GlobalObjectPool.Instance.RemoveDataJsonCalled();
            GlobalObjectPool.Instance.RemoveDataObjectCalled();
        }

        Resources.UnloadUnusedAssets();
        GC.Collect();
        async = SceneManager.LoadSceneAsync(nextScene);
        while (!async.isDone)
        {
            yield return null;
        }

        Resources.UnloadUnusedAssets();
        GC.Collect();
        FadeOut();
    }

    private System.Collections.IEnumerator _Load(string nextScene)
    {
        // The flag is taken before leaving the current scene, so it describes where the load
        // started.
        bool fromSimulation = GameUtils.IsInSimulationScene();
        async = SceneManager.LoadSceneAsync("State_Empty", LoadSceneMode.Single);
        while (!async.isDone)
        {
            yield return null;
        }

        if (fromSimulation)
        {
            if (nextScene == "State_Game")
            {
                GlobalObjectPool.Instance.RemoveDataJsonCalled();
                GlobalObjectPool.Instance.RemoveDataObjectCalled();
            }
        }
        else
        {
            GlobalObjectPool.Instance.RemoveDataJsonCalled();
            GlobalObjectPool.Instance.RemoveDataObjectCalled();
        }

        Resources.UnloadUnusedAssets();
        GC.Collect();
        async = SceneManager.LoadSceneAsync(nextScene, LoadSceneMode.Single);
        while (!async.isDone)
        {
            yield return null;
        }

        // Memory is freed again once the target has loaded, then the overlay fades out over 0.5
        // seconds.
        Resources.UnloadUnusedAssets();
        GC.Collect();
        FadeOut();
    }

    /// <summary>
    /// Hides every tutorial, then enables one at random. The integer Range excludes its upper
    /// bound, so indexes run from 0 to Length - 1, and the array must not be empty.
    /// </summary>
    private void ShowTutorial()
    {
        tutorialObj.SetActive(true);
        sticker.gameObject.SetActive(false);
        tutorialForBakingMode.gameObject.SetActive(false);
        for (int i = 0; i < tutorials.Length; i++)
        {
            tutorials[i].SetActive(false);
        }

        tutorials[UnityEngine.Random.Range(0, tutorials.Length)].SetActive(true);
    }

    private void ShowSticker()
    {
        tutorialObj.SetActive(false);
        tutorialForBakingMode.gameObject.SetActive(false);
        // listSticker must not be empty, for the same reason.
        sticker.sprite = listSticker[UnityEngine.Random.Range(0, listSticker.Length)];
        sticker.gameObject.SetActive(true);
    }

    private void ShowTutorialForBakingMode()
    {
        tutorialObj.SetActive(false);
        CrossPromo.gameObject.SetActive(false);
        tutorialForBakingMode.gameObject.SetActive(true);
        sticker.gameObject.SetActive(false);
        txtFunfact.gameObject.SetActive(false);
        txtLoading.gameObject.SetActive(true);
        // Raising the saved count here is what ends the forced first three showings.
        int timeOfShowBakingTut = PlayerPrefs.GetInt(TIME_OF_SHOW_BAKING_TUT, 0);
        timeOfShowBakingTut++;
        PlayerPrefs.SetInt(TIME_OF_SHOW_BAKING_TUT, timeOfShowBakingTut);
        PlayerPrefs.Save();
    }

    private void ShowFunfact()
    {
        txtLoading.gameObject.SetActive(true);
        txtFunfact.gameObject.SetActive(true);
        // Picks 1 to numOfFunfact inclusive, e.g. 1 to 30 when numOfFunfact is 30; a roll of 31 is
        // shown as fact 30. The number is appended to the localisation key prefix.
        int factNumber = UnityEngine.Random.Range(1, numOfFunfact + 1);
        if (factNumber == 31)
        {
            factNumber = 30;
        }

        txtFunfact.text = Singleton<GameText>.Instance.FixText(LanguageManager.Instance.GetTextValue("CATS_FUN_FACT_" + factNumber));
    }

    private void ShowLoading()
    {
        txtLoading.gameObject.SetActive(true);
        txtFunfact.gameObject.SetActive(false);
    }

    private void RandomBackgroundColor()
    {
        background.color = listColor[UnityEngine.Random.Range(0, listColor.Length)];
    }

    /// <summary>
    /// Activates the canvas first so the fade is visible, then runs callback, if one is given, once
    /// alpha reaches 1 after 0.5 seconds.
    /// </summary>
    public void FadeIn(Action callback)
    {
        Canvas.gameObject.SetActive(true);
        canvasGroup.DOFade(1, 0.5f).OnComplete(() =>
        {
            if (callback != null)
            {
                callback();
            }
        });
    }

    public void FadeOut()
    {
        // The canvas is deactivated only after alpha reaches 0, so the fade-out stays visible.
        canvasGroup.DOFade(0, 0.5f).OnComplete(() =>
        {
            Canvas.gameObject.SetActive(false);
        });
    }
}
