/*
 * Drives UI components through the engine host and checks what they show: parallax layers against
 * a moving camera, a pair of tab buttons that swap on touch, the force-update dialog's texts, size
 * and deferred actions, and the back key closing stacked dialogs one at a time. Each test builds
 * its objects by hand and wires the fields the components read. It then advances frames with
 * EngineHost.Run or time with RunSeconds before asserting.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiTests : GameTest
{
    [Theory] // layers follow the camera's x; with ParalaxDistance, layers 20 or more away stay.
    [InlineData(false, 1f)]
    [InlineData(true, 0f)]
    public void ParalaxLayersFollowTheCameraX(bool distance, float farMove)
    {
        Camera cam = Make<Camera>();
        Transform with = new GameObject("with").transform, against = new GameObject("against").transform, far = new GameObject("far").transform;
        // far is placed 50 units up so that only it crosses the distance limit the theory toggles.
        far.position = new Vector3(0, 50, 0);
        Paralax paralax = Make<Paralax>();
        paralax.MainCamera = cam;
        paralax.ParalaxDistance = distance;
        paralax.paralaxPro = new[]
        {
            new ParalaxProperties { Paralax = with, Direction = true, PercentFollow = 0.5f },
            new ParalaxProperties { Paralax = against, Direction = false, PercentFollow = 0.5f },
            new ParalaxProperties { Paralax = far, Direction = true, PercentFollow = 0.5f }
        };
        // The first frame runs with the camera at the origin; the camera then moves 2 along x, so
        // with PercentFollow 0.5 the following layer ends at 1 and the opposite one at -1.
        EngineHost.Run(1);
        cam.transform.position = new Vector3(2, 0, 0);
        EngineHost.Run(2);

        Assert.Equal(1f, with.position.x, 4);
        Assert.Equal(-1f, against.position.x, 4);
        Assert.Equal(farMove, far.position.x, 4);
    }

    /// <summary>
    /// Red for on and blue for off let the color check tell the two states apart.
    /// </summary>
    static TabButtonVisitor Tab(string name, TabButtonVisitor.State state)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<Button>();
        TabButtonVisitor tab = go.AddComponent<TabButtonVisitor>();
        tab.imageButton = go.AddComponent<Image>();
        tab.textButton = Make<Text>();
        tab.colorOn = new Color(1, 0, 0, 1);
        tab.colorOff = new Color(0, 0, 1, 1);
        tab.state = state;
        return tab;
    }

    [Fact] // touching the closed tab opens it and closes the other, which goes behind it.
    public void TabButtonsKeepOneOfThePairOn()
    {
        Transform bar = new GameObject("bar").transform;
        TabButtonVisitor a = Tab("a", TabButtonVisitor.State.On), b = Tab("b", TabButtonVisitor.State.Off);
        a.transform.SetParent(bar);
        b.transform.SetParent(bar);
        a.otherButton = b;
        b.otherButton = a;
        int opened = 0, closed = 0;
        b.onOpenTab = () => opened++;
        a.onCloseTab = () => closed++;
        EngineHost.Run(1);

        b.OnTouch();
        Assert.Equal(TabButtonVisitor.State.On, b.state);
        Assert.Equal(TabButtonVisitor.State.Off, a.state);
        Assert.True(b.textButton.color == b.colorOn && a.textButton.color == a.colorOff);
        // With two children under bar, index 1 is the last sibling, which Unity UI draws over the
        // first.
        Assert.Equal(1, b.transform.GetSiblingIndex());
        Assert.Equal((1, 1), (opened, closed));
        // The touched tab's Button is off right after the swap and back on within 0.3 seconds; the
        // test checks both sides of that window.
        Assert.False(b.GetComponent<Button>().enabled);
        RunSeconds(0.3f);
        Assert.True(b.GetComponent<Button>().enabled);
        b.OnTouch(); // already on: nothing changes
        Assert.Equal((1, 1), (opened, closed));
    }

    /// <summary>
    /// Gives the dialog its own RectTransform and a 300 by 400 content box, the input behind the
    /// 680 height checked after Show.
    /// </summary>
    static DialogForceUpdate ForceUpdateDialog()
    {
        GameObject go = new GameObject("DialogForceUpdate");
        go.AddComponent<RectTransform>();
        DialogForceUpdate dialog = go.AddComponent<DialogForceUpdate>();
        dialog.mTitle = Make<Text>();
        dialog.mDescription = Make<Text>();
        dialog.btnOkText = Make<Text>();
        dialog.content = new GameObject("content").AddComponent<RectTransform>();
        dialog.content.sizeDelta = new Vector2(300, 400);
        return dialog;
    }

    [Theory] // title, message and OK text by type; OK runs its action once the dialog has gone.
    [InlineData("GAMEUPDATE", "update", "ok")]
    [InlineData(" URL ", "CHECK IT OUT", "ok")]
    [InlineData("NEWS", "dialog ok", "close")]
    public void DialogForceUpdateShowsByTypeAndRunsItsActions(string type, string okText, string ran)
    {
        // A fresh font is put in chaleOne so the OK text's font can be compared by reference.
        Singleton<FontManager>.Instance.chaleOne = new Font();
        GameText text = Singleton<GameText>.Instance;
        // Turns the InlineData keys into GameText strings; the URL row passes its label straight
        // through, and its type still selects that label despite the spaces around it.
        okText = okText == "update" ? text.NEW_UPDATE_BUTTON_UPDATE_NOW : okText == "dialog ok" ? text.TEXT_DIALOG_OK : okText;
        DialogForceUpdate dialog = ForceUpdateDialog();
        string result = null;
        dialog.Show("New version", "Please update", type, () => result = "ok", () => result = "close");
        EngineHost.Run(2);
        Assert.Equal(("New version", "Please update", okText), (dialog.mTitle.text, dialog.mDescription.text, dialog.btnOkText.text));
        Assert.Same(Singleton<FontManager>.Instance.chaleOne, dialog.btnOkText.font);
        Assert.Equal(680f, dialog.GetComponent<RectTransform>().sizeDelta.y, 3);

        // OK only starts the close: the chosen action runs half a second later, by which time the
        // dialog object is destroyed.
        dialog.OnTouchOkButton();
        Assert.Null(result);
        RunSeconds(0.5f);
        Assert.Equal(ran, result);
        Assert.True(dialog == null);
    }

    /// <summary>
    /// Holds Escape for exactly one frame, then waits out the close before the next press.
    /// </summary>
    static void PressBack()
    {
        EngineHost.SetKey(KeyCode.Escape, true);
        EngineHost.Run(1);
        EngineHost.SetKey(KeyCode.Escape, false);
        RunSeconds(0.5f);
    }

    [Fact] // The back key closes the top dialog only; the one below is then on top.
    public void BackKeyClosesTheTopDialog()
    {
        Make<AppManager>();
        DialogForceUpdate first = ForceUpdateDialog(), second = ForceUpdateDialog();
        string closed = "";
        first.Show("a", "b", "NEWS", null, () => closed += "first ");
        second.Show("a", "b", "NEWS", null, () => closed += "second ");
        PressBack();
        // second was shown last, so it closes first and first stays.
        Assert.True(second == null && first != null);
        PressBack();
        Assert.True(first == null);
        Assert.Equal("second first ", closed);
        Assert.True(AppManager.mCurrentActiveDialog == null);
    }
}
