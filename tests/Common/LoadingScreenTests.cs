/*
 * Tests the loading overlay in three areas: a scene change that fades it in, goes through
 * State_Empty and fades out; the choice between a fun fact, the loading text, a tutorial and the
 * cross-promo; and how often the baking tutorial appears. Each test builds the overlay with
 * LoadingScreen, calls it, and then advances time with EngineHost or RunSeconds before checking
 * state. Scenes are registered as callbacks that run when they load. The cross-promo rotation and
 * the baking tutorial count are read back from PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LoadingScreenTests : GameTest
{
    // The loading overlay as its scene wires it.
    internal static NewLoadingScreenBehaviour LoadingScreen()
    {
        NewLoadingScreenBehaviour l = Make<NewLoadingScreenBehaviour>("Loading");
        l.Canvas = Child(l, "Canvas").AddComponent<Canvas>();
        l.canvasGroup = l.Canvas.gameObject.AddComponent<CanvasGroup>();
        // The overlay starts transparent with its canvas inactive, so the scene test can see that
        // LoadScene itself activates the canvas and raises the alpha.
        l.canvasGroup.alpha = 0;
        l.Canvas.gameObject.SetActive(false);
        l.tutorialObj = Child(l, "tutorial");
        l.tutorials = new[] { Child(l, "tut1"), Child(l, "tut2") };
        l.tutorialForBakingMode = Child(l, "baking");
        l.sticker = Child(l, "sticker").AddComponent<Image>();
        l.listSticker = new Sprite[1];
        l.txtFunfact = Child(l, "funfact").AddComponent<Text>();
        l.txtLoading = Child(l, "loading").AddComponent<Text>();
        // 30 matches the CATS_FUN_FACT_1 to 30 keys that FunFacts reads, so
        // ContentIsAFunFactOrTheLoadingText can require every fact shown to be one of them.
        l.numOfFunfact = 30;
        l.background = Child(l, "background").AddComponent<Image>();
        // Index 3 is the colour EveryFourthTurnShowsTheNextCrossPromo expects behind the
        // cross-promo; ordinary content may use any of the four.
        l.listColor = new[] { new Color(1, 0, 0, 1), new Color(0, 1, 0, 1), new Color(0, 0, 1, 1), new Color(1, 1, 0, 1) };
        l.CrossPromo = Child(l, "crosspromo").transform;
        l.Banner = Child(l, "banner").AddComponent<Image>();
        l.Store = Child(l, "store").AddComponent<Image>();
        l.SearchBar = Child(l, "searchbar").AddComponent<Image>();
        l.SearchText = Child(l, "searchtext").AddComponent<Text>();
        return l;
    }

    static void Load(string scene)
    {
        // LoadSceneAsync only queues the load with the current frame number, so frames are run to
        // let it take effect before the test goes on.
        SceneManager.LoadSceneAsync(scene);
        EngineHost.Run(3);
    }

    [Theory] // the overlay fades in, the game goes through State_Empty to the scene, and fades out.
    [InlineData("State_Simulation", "State_Game", false)]
    [InlineData("State_Simulation", "State_Simulation_Sky", true)]
    [InlineData("State_Game", "State_Simulation", false)]
    public void LoadSceneGoesThroughStateEmptyAndClearsThePoolsByScene(string from, string to, bool poolKept)
    {
        string passed = "";
        // The State_Empty callback appends to passed so the test can count its visits; the target
        // scene's callback leaves one object to find after the switch.
        EngineHost.RegisterScene("State_Empty", () => passed += "State_Empty ");
        EngineHost.RegisterScene(to, () => new GameObject("new scene"));
        Load(from);
        // This object is made after from has loaded, so it belongs to the old scene and must be
        // destroyed by the change, which is what old == null checks.
        GameObject old = new GameObject("old scene");
        NewLoadingScreenBehaviour loading = LoadingScreen();
        GlobalObjectPool pool = Singleton<GlobalObjectPool>.Instance;
        GameObject kept = new GameObject("star");
        // One star is returned to the starFire pool before the change; whether getFromPool hands
        // back the same object afterwards shows whether the pool was kept, which poolKept expects
        // only for State_Simulation to State_Simulation_Sky.
        pool.returnToPool(kept, GlobalObjectPool.objectsIndex.starFire);
        pool.objectPrefabs = new[] { EngineHost.NewPrefab("star") };

        NewLoadingScreenBehaviour.Instance.LoadScene(to);
        // Checked before any frame runs: the call alone sets the text and shows the canvas.
        Assert.Equal("Loading...", loading.txtLoading.text);
        Assert.True(loading.Canvas.gameObject.activeSelf);
        // The times add up: at 0.3 s the overlay is part-way faded in and the old scene is still
        // active, at 0.8 s the new scene is active, and at 1.5 s the fade-out is done.
        RunSeconds(0.3f);
        Assert.InRange(loading.canvasGroup.alpha, 0.3f, 0.95f);
        Assert.Equal(from, SceneManager.GetActiveScene().name);
        RunSeconds(0.5f);
        Assert.Equal("State_Empty ", passed);
        Assert.Equal(to, SceneManager.GetActiveScene().name);
        // The overlay must survive the scene change while the old scene's object is destroyed; the
        // Unity null comparison is true for destroyed objects.
        Assert.True(old == null && GameObject.Find("new scene") != null && loading != null);
        RunSeconds(0.7f);
        Assert.Equal(0f, loading.canvasGroup.alpha, 3);
        Assert.False(loading.Canvas.gameObject.activeSelf);
        Assert.Equal(poolKept, pool.getFromPool(GlobalObjectPool.objectsIndex.starFire) == kept);
    }

    [Theory] // Fun fact with a sticker, or the loading text with a sticker or a tutorial.
    [InlineData(100)]
    [InlineData(0)]
    public void ContentIsAFunFactOrTheLoadingText(int funfactPercent)
    {
        NewLoadingScreenBehaviour l = LoadingScreen();
        // Seeds 0 to 19 give twenty different draws, and every one must fit the rule: 100 always
        // gives a fun fact and 0 never does.
        for (int seed = 0; seed < 20; seed++)
        {
            Random.InitState(seed);
            Set(l, "shownTurn", 0); // keeps the cross-promo turn away
            l.RandomEverything(funfactPercent);
            bool funfact = funfactPercent == 100;
            Assert.Equal(funfact, l.txtFunfact.gameObject.activeSelf);
            Assert.False(l.CrossPromo.gameObject.activeSelf);
            // Exactly one of the sticker and the tutorial is shown; with a fun fact it is always
            // the sticker.
            Assert.NotEqual(l.sticker.gameObject.activeSelf, l.tutorialObj.activeSelf);
            if (funfact)
            {
                Assert.True(l.sticker.gameObject.activeSelf);
                Assert.Contains(l.txtFunfact.text, FunFacts());
            }
            else
            {
                Assert.True(l.txtLoading.gameObject.activeSelf);
            }
            Assert.Contains(l.background.color, l.listColor);
        }
    }

    /// <summary>
    /// The 30 texts are built the way the overlay shows them, passing CATS_FUN_FACT_1 to
    /// CATS_FUN_FACT_30 through FixText, so Contains compares displayed strings.
    /// </summary>
    static string[] FunFacts()
    {
        string[] facts = new string[30];
        for (int i = 0; i < 30; i++)
        {
            facts[i] = Singleton<GameText>.Instance.FixText(SmartLocalization.LanguageManager.Instance.GetTextValue("CATS_FUN_FACT_" + (i + 1)));
        }
        return facts;
    }

    [Fact] // Every 4th turn shows the cross-promo, rotating through three titles kept in PlayerPrefs.
    public void EveryFourthTurnShowsTheNextCrossPromo()
    {
        NewLoadingScreenBehaviour l = LoadingScreen();
        string shown = "";
        // Over 16 turns the cross-promo appears on turns 4, 8, 12 and 16. The three titles then
        // wrap, so turn 16 shows Fancy Dogs again.
        for (int i = 1; i <= 16; i++)
        {
            l.RandomEverything(50);
            if (l.CrossPromo.gameObject.activeSelf)
            {
                Assert.Equal(l.listColor[3], l.background.color);
                Assert.False(l.txtFunfact.gameObject.activeSelf || l.sticker.gameObject.activeSelf);
                shown += i + ":" + l.SearchText.text + " ";
            }
        }
        Assert.Equal("4:Fancy Dogs 8:Fancy Cats Solitaire 12:2048 Daily Challenges 16:Fancy Dogs ", shown);
        // The redirect follows the last cross-promo shown, Fancy Dogs on turn 16, and is read as
        // the first url recorded by the Application stub.
        l.RedirectToStore();
        Assert.Contains("fancydogs", Application.openedURLs[0]);
    }

    [Fact] // The baking tutorial shows the first three times, then on a 20% draw.
    public void BakingTutorialShowsTheFirstThreeTimes()
    {
        EngineHost.RegisterScene("State_Game", () => { });
        NewLoadingScreenBehaviour l = LoadingScreen();
        Random.InitState(1);
        // For the first three calls the tutorial must show every time, with the fun fact and
        // sticker hidden, and each call adds one to TIME_OF_SHOW_BAKING_TUT.
        for (int i = 1; i <= 3; i++)
        {
            // The tutorial is reset before each call so activeSelf reflects that call alone; the
            // 1.5 s run lets the load finish before the next call.
            l.tutorialForBakingMode.SetActive(false);
            NewLoadingScreenBehaviour.Instance.LoadSceneWithTutorialForBackingMode("State_Game");
            Assert.True(l.tutorialForBakingMode.activeSelf);
            Assert.False(l.txtFunfact.gameObject.activeSelf || l.sticker.gameObject.activeSelf);
            RunSeconds(1.5f);
        }
        Assert.Equal(3, PlayerPrefs.GetInt("TIME_OF_SHOW_BAKING_TUT"));
        int shown = 0;
        for (int i = 0; i < 20; i++)
        {
            l.tutorialForBakingMode.SetActive(false);
            NewLoadingScreenBehaviour.Instance.LoadSceneWithTutorialForBackingMode("State_Game");
            shown += l.tutorialForBakingMode.activeSelf ? 1 : 0;
            RunSeconds(1.5f);
        }
        // At 20%, 20 calls give about 4 showings. The wide range allows for the seeded draw, and
        // the count must still be at least one.
        Assert.InRange(shown, 1, 15);
        // The stored count goes up only on calls that showed the tutorial, so it equals the first
        // 3 plus the later ones.
        Assert.Equal(3 + shown, PlayerPrefs.GetInt("TIME_OF_SHOW_BAKING_TUT"));
    }
}
