/*
 * Exercises garden-scene components: photo and mission triggers, the new-garden hint, pooled
 * fireworks, the free-stuff dialog, language switching, the Xmas event board and the visit
 * tutorial. Most tests call LoadGarden first so that Sim exposes the scene's UI, HUD and texts.
 * Components are built with Make, Wired or Prefab, and private fields are reached through Set and
 * Field. ReloadSave is used after an action to check what was saved, not only what is held in
 * memory.
 */
using System;
using System.Collections.Generic;
using GetSocialSdk.Core;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GardenJobTests : GardenTest
{
    [Theory] // each cat in the photo counts by its state, and once more when giant.
    [InlineData(MeowState.Sleep, false, 1)]
    [InlineData(MeowState.Starving, false, 1)]
    [InlineData(MeowState.Sit, false, 0)]
    [InlineData(MeowState.Eating, true, 2)]
    [InlineData(MeowState.Sit, true, 1)]
    public void PhotoCountsCatsByStateAndGiants(MeowState state, bool giant, int counted)
    {
        // By the rows, Sleep, Starving and Eating count once and Sit not at all, so Eating plus
        // giant gives 1 + 1 = 2 and Sit plus giant gives 0 + 1.
        TriggerMissionCamera photo = Make<TriggerMissionCamera>();
        MeowBehaviour cat = Make<MeowBehaviour>();
        cat.tag = "cat";
        cat.meowState = state;
        cat.underBigEffect = giant;
        CircleCollider2D stone = Make<CircleCollider2D>();
        // The cat's collider enters as a tagged cat; the stone is an untagged collider, and the
        // counts show it adds nothing.
        photo.SendMessage("OnTriggerEnter2D", cat.gameObject.AddComponent<CircleCollider2D>());
        photo.SendMessage("OnTriggerEnter2D", stone);
        // After 0.3 seconds the camera object has turned itself off, so the count is read once the
        // shot is over.
        RunSeconds(0.3f);
        Assert.False(photo.gameObject.activeSelf);
        Assert.Equal(counted, MissionValue.GetMissionTime(new MissionItems { misionType = MissionsType.TookPhotos }));
    }

    [Fact] // a tap on the mission board opens the mission popup; a dirty cat's animation makes it beg.
    public void MissionBoardOpensPopupAndDirtyCatBegs()
    {
        // The popup is registered from the dialog prefab path so the board tap has something to
        // open.
        Prefab<MissionHud>(GameConsts.DEFAULT_PREFAB_DIALOG_MORE_MISSION);
        Make<ActionMission>();
        MissionInput board = Make<MissionInput>();
        board.SendMessage("OnMouseDown");
        Assert.Same(MissionHud.Instance, AppManager.mCurrentActiveDialog);

        DirtyCatAnimationEvent animation = Make<DirtyCatAnimationEvent>();
        animation.Dirty = Make<DirtyCat>();
        animation.Dirty.meow = Make<MeowBehaviour>();
        animation.Dirty.bubble = new GameObject("bubble");
        animation.Dirty.bubble.SetActive(false);
        // BegForClean puts the cat into Dirty and shows the bubble that was hidden above.
        animation.BegForClean();
        Assert.Equal(MeowState.Dirty, animation.Dirty.meow.meowState);
        Assert.True(animation.Dirty.bubble.activeSelf);
    }

    /// <summary>
    /// The talk bubble starts hidden, so a visible bubble can only come from the component.
    /// </summary>
    static NewGardenChange MakeGardenChange()
    {
        return Wired<NewGardenChange>(change =>
        {
            change.TapMeText = change.gameObject.AddComponent<TextMesh>();
            change.TalkChat = Child(change, "talk").transform;
            change.TalkChat.gameObject.SetActive(false);
        });
    }

    [Fact] // the tap opens the garden picker over a hidden UI, saves the tap, and the UI comes back on close.
    public void GardenChangeOpensPickerAndShowsUIOnClose()
    {
        Prefab<DialogGarden>(GameConsts.DEFAULT_PREFAB_DIALOG_GARDEN);
        LoadGarden();
        NewGardenChange change = MakeGardenChange();
        Assert.Equal("Tap me!", change.TapMeText.text);
        // DoChange hides UI and HUD while the picker is open and records the tap under the prefs
        // key the bubble test reads.
        change.DoChange();
        Assert.False(Sim.UI.activeSelf);
        Assert.False(Sim.HUD.activeSelf);
        Assert.Equal("true", PlayerPrefs.GetString("[NewGarden]IsTap"));
        AppManager.mCurrentActiveDialog.OnTouchCloseButton();
        RunSeconds(0.3f);
        Assert.Null(UnityEngine.Object.FindObjectOfType<DialogGarden>());
        Assert.True(Sim.UI.activeSelf);
        Assert.True(Sim.HUD.activeSelf);
    }

    [Theory] // The bubble shows only when the fifth garden is open and it was never tapped.
    [InlineData(true, "false", true)]
    [InlineData(false, "false", false)]
    [InlineData(true, "true", false)]
    public void GardenChangeBubbleShowsUntilTapped(bool open, string tapped, bool shown)
    {
        // Index 4 is the fifth garden; the tap flag is kept as the string true or false, as
        // DoChange writes it.
        PlayerData.Current.gardens[4].isUnblock = open;
        PlayerPrefs.SetString("[NewGarden]IsTap", tapped);
        NewGardenChange change = MakeGardenChange();
        // One frame lets the component decide on the bubble from both values.
        EngineHost.Run(1);
        Assert.Equal(shown, change.TalkChat.gameObject.activeSelf);
    }

    [Fact] // fireworks take three systems, darken the garden, shoot on the animation's event, then go back to the pool.
    public void FireworksShootAndGoBackToThePool()
    {
        LoadGarden();
        GameObject shooterObject = GlobalObjectPool.Instance.getFromPool(GlobalObjectPool.objectsIndex.fireworkShooter, false); // as XmasPopup takes it
        shooterObject.SetActive(true);
        FireworkShooter shooter = shooterObject.GetComponent<FireworkShooter>();
        // FireworkSystem is private, so it is read by reflection; the array copy keeps the three
        // systems to check after the run.
        List<ParticleSystem> systems = (List<ParticleSystem>)Field(shooter, "FireworkSystem");
        Assert.Equal(3, systems.Count);
        ParticleSystem[] taken = systems.ToArray();
        EngineHost.Run(1);
        Assert.True(Sim.nightFade.gameObject.activeSelf);
        // Raising the Spine event by hand fires one shot: exactly one system plays, two units
        // above the shooter, with one sound clip.
        shooter.fireworkShooter.skeletonAnimation.AnimationState.RaiseEvent("firework");
        Assert.Single(taken, s => s.isPlaying && s.transform.position == shooter.transform.position + Vector3.up * 2);
        Assert.Single(shooter.sound.playedClips);
        // 35 seconds outlasts the whole run: the systems are off, the shooter is back under the
        // pool and the night fade is off again.
        RunSeconds(35f);
        Assert.All(taken, s => Assert.False(s.gameObject.activeSelf));
        Assert.False(shooter.gameObject.activeSelf);
        Assert.Equal(GlobalObjectPool.Instance.transform, shooter.transform.parent);
        Assert.False(Sim.nightFade.gameObject.activeSelf);
    }

    [Fact] // Init's shot count holds for the run it starts: two shots end well before twenty would.
    public void FireworksInitSetsTheShots()
    {
        LoadGarden();
        FireworkShooter shooter = GlobalObjectPool.Instance.getFromPool(GlobalObjectPool.objectsIndex.fireworkShooter, false).GetComponent<FireworkShooter>();
        // Init(2) limits the run to two shots, so after 8 seconds the shooter is already off.
        shooter.Init(2);
        RunSeconds(8f);
        Assert.False(shooter.gameObject.activeSelf);
    }

    /// <summary>
    /// Setup is expected to switch on the child named for coin, diamond or fish, or to put one cat
    /// into holder for CAT or HAT; the theory finds them by these names.
    /// </summary>
    DialogFreeCatBehaviour MakeFreeStuff()
    {
        DialogFreeCatBehaviour dialog = Make<DialogFreeCatBehaviour>();
        dialog.meowHolder = Child(dialog, "holder").transform;
        dialog.coin = Child(dialog, "coin");
        dialog.diamond = Child(dialog, "diamond");
        dialog.fish = Child(dialog, "fish");
        dialog.txtInfo = Part<Text>(dialog, "info");
        dialog.txtDesc = Part<Text>(dialog, "desc");
        return dialog;
    }

    [Theory] // the free stuff shows its kind and, on close, is given and saved.
    [InlineData("COIN", "coin", 50, 0, 0)]
    [InlineData("DIAMOND", "diamond", 0, 50, 0)]
    [InlineData("FISH", "fish", 0, 0, 50)]
    [InlineData("CAT", "holder", 0, 0, 0)]
    [InlineData("HAT", "holder", 0, 0, 0)]
    public void FreeStuffIsGivenOnClose(string type, string shown, int coin, int diamond, int fish)
    {
        // Tom's prefab is registered so the cat named by CATNAME can be made for the holder.
        Prefab<MeowBehaviour>("prefabs/ai/meowUI/Tom");
        LoadGarden();
        DialogFreeCatBehaviour dialog = MakeFreeStuff();
        dialog.Setup(new Dictionary<string, object> { { "REWARD_TYPE", type }, { "QUANTITY", 50 }, { "CATNAME", "Tom" }, { "DESC", "Yours" } });
        Assert.Equal("Yours", dialog.txtDesc.text);
        Transform part = dialog.transform.Find(shown);
        Assert.True(shown == "holder" ? part.childCount == 1 : part.gameObject.activeSelf);
        dialog.OnTouchCloseButton();
        ReloadSave();
        Assert.Equal(coin, PlayerData.Current.coin);
        Assert.Equal(diamond, PlayerData.Current.diamond);
        Assert.Equal(fish, PlayerData.Current.fish);
        bool cat = shown == "holder";
        // A cat reward adds one cat to the panel, raises the notice and the COLLECT_MEOW count,
        // and sets the cat book to 1/44; currency rewards change none of these.
        Assert.Equal(cat ? 1 : 0, PlayerData.Current.catsInPanel.Count);
        Assert.Equal(cat, PanelItemBehaviour.Instance.notice.activeSelf);
        Assert.Equal(cat ? 1 : 0, PlayerPrefs.GetInt(AchievementController.COLLECT_MEOW));
        Assert.Equal(cat ? "1/44" : "", Sim.txtCatBook.text);
        // A currency reward sends five fly-to-target effects from the pool; cat rewards send none.
        Assert.Equal(coin + diamond + fish > 0 ? 5 : 0, GlobalObjectPool.Instance.GetComponentsInChildren<FlyToTargetBehaviour>().Length);
        Assert.Equal(coin.ToString(), Sim.txtCoin.text);
        // The bowl shows 50 after a fish reward of 50, and +90 for every other reward.
        Assert.Equal(fish > 0 ? "50" : "+90", Bowl.txtNum.text);
    }

    [Fact] // A QUANTITY that is no number throws.
    public void FreeStuffQuantityMustBeANumber()
    {
        DialogFreeCatBehaviour dialog = MakeFreeStuff();
        // Unlike the object values above, the values here are strings, and the text many fails to
        // parse.
        Assert.Throws<FormatException>(() => dialog.Setup(new Dictionary<string, string> { { "REWARD_TYPE", "COIN" }, { "QUANTITY", "many" } }));
    }

    [Theory] // the language is kept, the scene's texts reload, and the social SDK gets its code.
    [InlineData("ar", "en")]
    [InlineData("vi", "en")]
    [InlineData("zh-CHT", "zh-Hant")]
    [InlineData("zh-CHS", "zh-Hans")]
    [InlineData("fr", "fr")]
    public void LanguageChangeReachesTextsAndSocialSdk(string code, string social)
    {
        LoadGarden();
        ButtonLanguageBehaviour button = Make<ButtonLanguageBehaviour>();
        // By the rows, ar and vi reach the social SDK as en, the two Chinese codes map to Hant and
        // Hans, and fr passes as is.
        button.langInfo = new SmartCultureInfo(code);
        button.OnChangeLanguage();
        Assert.Equal(code, PlayerPrefs.GetString("LANG_CODE", ""));
        Assert.Equal(code, LanguageManager.Instance.CurrentlyLoadedCulture.languageCode);
        Assert.Equal("Tap me!", Sim.langTexts[0].text);
        Assert.Equal(social, GetSocial.GetLanguage());
    }

    [Fact] // In the first-time tutorial a language change lifts the black overlay and shows the tutorial again.
    public void LanguageChangeInTutorialShowsItAgain()
    {
        LoadGarden();
        Assert.Equal("Tap me!", Sim.langTexts[0].text); // the scene's texts are loaded at its start
        Assert.True(Sim.IsInFirstTimesTutorial);
        // The tutorial is hidden first, so the last check passes only if the language change turns
        // it back on.
        Sim.firstTimesTutorial.SetActive(false);
        ButtonLanguageBehaviour button = Make<ButtonLanguageBehaviour>();
        button.langInfo = new SmartCultureInfo("en");
        button.OnChangeLanguage();
        Assert.False(Sim.black.gameObject.activeSelf);
        Assert.True(Sim.firstTimesTutorial.activeSelf);
    }

    /// <summary>
    /// Sets the event end through the private Month, Day and Hour fields, chaining Set because it
    /// returns its target, then wires the board, the bar, two gift slots and the four texts.
    /// </summary>
    static XmasPopup MakeXmas(int month, int day, int hour)
    {
        return Wired<XmasPopup>(xmas =>
        {
            Set(Set(Set(xmas, "Month", month), "Day", day), "Hour", hour);
            Set(xmas, "CanvasPanel", Child(xmas, "panel").transform);
            Set(xmas, "boardTransform", Part<RectTransform>(xmas, "board"));
            Set(xmas, "barProcess", Part<Image>(xmas, "bar"));
            Set(xmas, "rewardContent", new[] { Child(xmas, "gift1").transform, Child(xmas, "gift2").transform });
            foreach (string text in new[] { "barTextProcess", "boardTitle", "rewardTitle", "timeLeftTile" })
            {
                Set(xmas, text, Part<Text>(xmas, text));
            }
        });
    }

    [Fact] // progress shows, then the board goes after its time out.
    public void XmasBoardShowsProgress()
    {
        LoadGarden();
        XmasPopup xmas = MakeXmas(1, 1, 1);
        // 3 of 5 missions fills the bar to 3 / 5 = 0.6; with the third value 2, the panel is gone
        // by the 3-second mark.
        xmas.Init(3, 5, 2);
        RunSeconds(1f);
        Assert.Equal("3/5", ((Text)Field(xmas, "barTextProcess")).text);
        Assert.Equal(0.6f, ((Image)Field(xmas, "barProcess")).fillAmount, 3);
        Assert.Equal("Complete 5 missions for the ultimate reward", ((Text)Field(xmas, "boardTitle")).text);
        RunSeconds(2f);
        Assert.False(((Transform)Field(xmas, "CanvasPanel")).gameObject.activeSelf);
    }

    [Fact] // Close drops the board's time out: the boxes of a later completion open only after its gifts show.
    public void XmasCloseDropsTheTimeOut()
    {
        LoadGarden();
        XmasPopup xmas = MakeXmas(1, 1, 1);
        xmas.Init(3, 5, 2);
        // After the close, the completion started a second later opens its boxes only between 1.5
        // and 2.5 seconds after its Init.
        xmas.Close();
        RunSeconds(1f);
        xmas.Init(5, 5);
        RunSeconds(1.5f);
        Assert.False(Sim.IsShowingUnbox);
        RunSeconds(1f);
        Assert.True(Sim.IsShowingUnbox);
    }

    [Fact] // All missions done: completion is saved, two legendary boxes are granted and opened, fireworks follow.
    public void XmasCompletionGrantsAndOpensBoxes()
    {
        LoadGarden();
        XmasPopup xmas = MakeXmas(1, 1, 1);
        // Five of five completes the event: two frames later two rewards are queued, and once they
        // are opened PlayerData holds 2000 coins, 40 diamonds and 180 food.
        xmas.Init(5, 5);
        EngineHost.Run(2);
        Assert.Equal(2, PlayerData.Current.rewardAcquired.Count);
        RunSeconds(3f);
        Assert.True(Sim.IsShowingUnbox);
        Assert.False(UnboxReward.Instance.IsCompleteUnboxReward());
        RunSeconds(4f);
        Assert.False(Sim.IsShowingUnbox);
        Assert.Equal(2000, PlayerData.Current.coin);
        Assert.Equal(40, PlayerData.Current.diamond);
        Assert.Equal(180, Bowl.GetFoods());
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<FireworkShooter>());
        Assert.Contains(GlobalObjectPool.Instance.GetComponentsInChildren<ParticleSystem>(), p => p.name.StartsWith("starFire") && p.isPlaying);
        // After the reload the completion flag is saved and the queue is empty; a second Init(5,
        // 5) adds nothing, so the rewards are granted once.
        ReloadSave();
        Assert.True(PlayerData.Current.IsCompletedXmasMission);
        Assert.Empty(PlayerData.Current.rewardAcquired);
        xmas.Init(5, 5);
        Assert.Empty(PlayerData.Current.rewardAcquired);
    }

    [Theory] // The countdown shows the largest unit left, singular for one.
    [InlineData(2, 0, "2 days left")]
    [InlineData(1, 0, "1 day left")]
    [InlineData(0, 3, "3 hours left")]
    [InlineData(0, 1, "1 hour left")]
    public void XmasCountdownShowsLargestUnitLeft(int days, int hours, string shown)
    {
        DateTime now = DateTime.Now;
        // Adding to Day and Hour moves the end ahead of now; Init is never called, because
        // UpdateTime works from the end fields and timeLeftTile alone.
        XmasPopup xmas = MakeXmas(now.Month, now.Day + days, now.Hour + hours);
        xmas.UpdateTime();
        Assert.Equal(shown, ((Text)Field(xmas, "timeLeftTile")).text);
    }

    [Theory] // Past its end (day or month) the event expires: saved as done and expired, special missions cleared, mission popup closed.
    [InlineData(0, -1)]
    [InlineData(-1, 1)]
    public void XmasExpires(int months, int days)
    {
        Prefab<MissionHud>(GameConsts.DEFAULT_PREFAB_DIALOG_MORE_MISSION);
        // One special mission is active, one is waiting to be claimed and the popup is open, so
        // the test can see the expiry clear all three.
        MissionValue.currentSpecialMissionActive.Add(new SpecialMissionItems());
        PlayerData.Current.WaitingForSpecialClaimMission.Add(new SpecialMissionItems());
        Make<ActionMission>().DoShowPopup();
        DateTime now = DateTime.Now;
        // One row moves the day back in this month and the other moves the month back, covering
        // both kinds of past end.
        XmasPopup xmas = MakeXmas(now.Month + months, now.Day + days, now.Hour);
        xmas.UpdateTime();
        Assert.Equal("Expired!", ((Text)Field(xmas, "timeLeftTile")).text);
        Assert.Empty(MissionValue.currentSpecialMissionActive);
        Assert.Empty(PlayerData.Current.WaitingForSpecialClaimMission);
        Assert.True(PlayerData.Current.IsSpecialMissionExpired);
        RunSeconds(0.3f);
        // The dialog reference goes through Unity's object-to-bool test, which is false once the
        // popup is destroyed.
        Assert.False(AppManager.mCurrentActiveDialog);
        Assert.Null(UnityEngine.Object.FindObjectOfType<MissionHud>());
        ReloadSave();
        Assert.True(PlayerData.Current.IsCompletedXmasMission);
        // UpdateTime after the reload still shows Expired!, so the expired state holds when read
        // from the save.
        xmas.UpdateTime();
        Assert.Equal("Expired!", ((Text)Field(xmas, "timeLeftTile")).text);
    }

    [Theory] // the visit tutorial hides the UI; closing shows it, runs onCloseTut, and saves the flag only when toggled.
    [InlineData(true, 1)]
    [InlineData(false, 0)]
    public void VisitTutorialSavesFlagOnlyWhenToggled(bool toggled, int saved)
    {
        LoadGarden();
        VisitTutorialController tutorial = Make<VisitTutorialController>();
        tutorial.toggle = Part<Toggle>(tutorial, "toggle");
        tutorial.toggle.isOn = toggled;
        bool closed = false;
        tutorial.onCloseTut = () => closed = true;
        // One frame lets the tutorial hide the garden UI as it starts.
        EngineHost.Run(1);
        Assert.False(Sim.UI.activeSelf);
        tutorial.CloseTut();
        Assert.True(closed);
        Assert.True(Sim.UI.activeSelf);
        Assert.Equal(saved, PlayerPrefs.GetInt("VISIT_TUT", 0));
        RunSeconds(0.5f);
        // Half a second after closing, the tutorial object is destroyed.
        Assert.Null(UnityEngine.Object.FindObjectOfType<VisitTutorialController>());
    }
}
