/*
 * Provides builders shared by the visitor tests. Part and Part<T> create child objects, and the
 * larger builders use them to assemble the review item prefab, the rating rewards bar, the
 * visitors dialog and the loading screen. Objects whose components read their fields on start are
 * built inactive and switched on only after wiring. The constructor clears the fake server, share
 * and GetSocial records. xUnit builds a new instance for each test, so every test starts from
 * empty records.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Visitors;

/// <summary>
/// Builds the visitor dialog, the rating rewards and the e-cards screen as their scenes wire them.
/// </summary>
public abstract class VisitorScene : GardenTest
{
    protected VisitorScene()
    {
        GameServer.Clear();
        ShareApp.Shared.Clear();
        GetSocialSdk.Ui.GetSocialUi.ShownViews.Clear();
    }

    protected static GameObject Part(Component parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        // An inactive part stays hidden until a builder or the code under test turns it on.
        go.SetActive(active);
        return go;
    }

    protected static T Part<T>(Component parent) where T : Component
    {
        // Each part is named after its type, so parts of one type share a name. Callers therefore
        // keep the returned component instead of looking it up.
        return Part(parent, typeof(T).Name).AddComponent<T>();
    }

    protected static void PutReviews(params int[] ratings)
    {
        // Each rating becomes one review. PutReviews(5, 2) stores v0 with rating 5 and v1 with
        // rating 2, both at level 7 with the comment "nice", under the server key "reviews".
        List<IDictionary<string, object>> list = new List<IDictionary<string, object>>();
        for (int i = 0; i < ratings.Length; i++)
        {
            list.Add(new Dictionary<string, object> { { "getSocialId", "v" + i }, { "avatarUrl", "url" + i }, { "displayName", "name" + i }, { "comment", "nice" }, { "rating", ratings[i] }, { "level", 7 } });
        }
        GameServer.SetValue("reviews", list);
    }

    protected static GameObject ReviewItemPrefab()
    {
        GameObject prefab = EngineHost.NewPrefab("VisitorItem");
        VisitorReviewItemController item = prefab.AddComponent<VisitorReviewItemController>();
        item.imgAvatar = Part<Image>(prefab.transform);
        item.txtName = Part<Text>(prefab.transform);
        item.txtLevel = Part<Text>(prefab.transform);
        item.txtComment = Part<Text>(prefab.transform);
        // Each review item gets five heart images.
        item.listHeart = new Image[5];
        for (int i = 0; i < 5; i++)
        {
            item.listHeart[i] = Part<Image>(prefab.transform);
        }
        item.btnAdd = Part<Button>(prefab.transform);
        // Each button gets a Text child for its label.
        Part<Text>(item.btnAdd);
        item.btnVisit = Part<Button>(prefab.transform);
        Part<Text>(item.btnVisit);
        // The badge starts hidden.
        item.badge = Part(prefab.transform, "badge", false);
        return prefab;
    }

    // Goals sit at 0.3, 0.6 and 0.9 of the bar; the reward holders show a child per reward type.
    protected static RatingRewardController RatingRewards(Component parent)
    {
        // The object is created inactive and switched on at the end, so the controller starts only
        // after all its fields are set.
        GameObject go = Part(parent, "rewards", false);
        RatingRewardController rewards = go.AddComponent<RatingRewardController>();
        rewards.goalRatio1 = 0.3f;
        rewards.goalRatio2 = 0.6f;
        rewards.goalRatio3 = 0.9f;
        rewards.progressScaler = Part<RectTransform>(rewards);
        rewards.txtTimer = Part<Text>(rewards);
        rewards.txtTotalRating = Part<Text>(rewards);
        rewards.listTextGoal = new[] { Part<Text>(rewards), Part<Text>(rewards), Part<Text>(rewards) };
        rewards.listRewardHolder = new RatingRewardHolder[3];
        for (int i = 0; i < 3; i++)
        {
            RatingRewardHolder holder = Part<RatingRewardHolder>(rewards);
            holder.rewardItemHolder = Part(holder, "items").transform;
            // Each holder gets seven children, type0 to type6, one per reward type, matching the
            // seven reward prefabs that BuildVisitorDialog registers.
            for (int t = 0; t < 7; t++)
            {
                Part(holder.rewardItemHolder, "type" + t);
            }
            holder.txtQuantity = Part<Text>(holder);
            rewards.listRewardHolder[i] = holder;
        }
        go.SetActive(true);
        return rewards;
    }

    // The garden with its visitors dialog (closed) and the dialog's visitor panel.
    protected PanelVisitorController VisitorDialog()
    {
        PanelVisitorController panel = null;
        // panel is assigned by the scene builder, so it holds the panel only once that builder has
        // run.
        LoadGarden("State_Simulation", () => panel = BuildVisitorDialog());
        return panel;
    }

    static PanelVisitorController BuildVisitorDialog()
    {
        Make<AppManager>();
        Make<SocialController>();
        DialogVisitorAndFriendController dialog = Make<DialogVisitorAndFriendController>();
        // The window, the badge and the loading overlay start hidden.
        dialog.dialog = Part(dialog, "window", false);
        dialog.notyBadge = Part(dialog, "badge", false);
        dialog.loadingOverlay = Part(dialog, "loading", false);
        dialog.ratingRewardController = RatingRewards(dialog);
        dialog.ratingRewardDialog = Part(dialog, "rewardDialog", false);
        dialog.ratingRewardContain = Part(dialog.ratingRewardDialog.transform, "contain").transform;
        GameObject item = EngineHost.NewPrefab("RatingRewardItem");
        RatingRewardItemController itemController = item.AddComponent<RatingRewardItemController>();
        itemController.itemImageHolder = item.transform;
        itemController.canvasGroup = item.AddComponent<CanvasGroup>();
        dialog.ratingRewardItemPrefab = item;
        for (int t = 0; t < 7; t++)
        {
            // Each path ends in the RatingRewardType name that t converts to, so the code under
            // test can load a prefab for every type from 0 to 6.
            EngineHost.RegisterResource(GameConsts.DEFAULT_PREFAB_RATING_REWARD_PATH + (RatingRewardType)t, EngineHost.NewPrefab("reward" + t));
        }

        // The panel's object is created inactive and activated only after its prefab, sprite and
        // parts are set.
        GameObject go = Part(dialog, "panelVisitor", false);
        PanelVisitorController panel = go.AddComponent<PanelVisitorController>();
        panel.visitorItemPrefab = ReviewItemPrefab();
        panel.anynomousSprite = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero);
        panel.contain = Part<RectTransform>(panel);
        panel.txtTotalRating = Part<Text>(panel);
        panel.txtConnectionFailed = Part<Text>(panel);
        panel.btnDiscussion = Part<Button>(panel);
        // The discussion button is wired here to ShowDiscussion, so clicking it in a test reaches
        // the panel.
        panel.btnDiscussion.onClick.AddListener(panel.ShowDiscussion);
        dialog.panelVisitor = go;
        go.SetActive(true);
        return panel;
    }

    // The loading screen that takes the game from scene to scene; every scene the game loads is registered.
    protected static void LoadingScreen()
    {
        NewLoadingScreenBehaviour loading = Make<NewLoadingScreenBehaviour>();
        loading.Canvas = Part<Canvas>(loading);
        // The canvas group sits on the canvas's own object.
        loading.canvasGroup = loading.Canvas.gameObject.AddComponent<CanvasGroup>();
        loading.tutorialObj = Part(loading, "tutorial");
        loading.tutorials = new[] { Part(loading, "tut") };
        loading.tutorialForBakingMode = Part(loading, "baking");
        loading.sticker = Part<Image>(loading);
        loading.listSticker = new[] { Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero) };
        loading.txtFunfact = Part<Text>(loading);
        loading.txtLoading = Part<Text>(loading);
        loading.numOfFunfact = 1;
        loading.background = Part<Image>(loading);
        loading.listColor = new[] { Color.white };
        loading.CrossPromo = Part(loading, "promo").transform;
        loading.Banner = Part<Image>(loading);
        loading.Store = Part<Image>(loading);
        loading.SearchBar = Part<Image>(loading);
        loading.SearchText = Part<Text>(loading);
        // Each scene is registered with an empty builder, so a load succeeds and only the active
        // scene's name changes.
        foreach (string scene in new[] { "State_Empty", "State_Simulation", "State_Simulation_Sky", "State_Simulation_WonderLand", "State_FriendZone1", "State_FriendZone2", "State_FriendZone3" })
        {
            EngineHost.RegisterScene(scene, () => { });
        }
    }
}
