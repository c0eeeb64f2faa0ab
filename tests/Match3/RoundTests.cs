using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;
using State = CandyBehaviour.State;

namespace Match3;

public class RoundTests : Match3Scene
{
    [Fact] // a bear climbs a row a turn, leaves at the top for the more-turns popup; bought turns drop it; a hit collects it.
    public void GummyBearClimbsLeavesAndIsCollected()
    {
        BoardBakingBehaviour baking = Board<BoardBakingBehaviour>(1, 3, (int)GameMode.Type.BAKING);
        UnityEngine.UI.Text counter = Counter(GameConsts.DEFAULT_GUMMY_BEAR_ID, 1);
        GameObject dialog = EngineHost.NewPrefab("DialogMoreTurn");
        dialog.AddComponent<Dialog>();
        EngineHost.RegisterResource(GameConsts.DEFAULT_PREFAB_DIALOG_MORE_TURN, dialog);
        CandyBehaviour a = Piece<CandyBehaviour>(0, 0, 0), b = Piece<CandyBehaviour>(1, 0, 1);
        GummyBearBehaviour bear = (GummyBearBehaviour)PoolController.Instance.getFromPool(Prefab<GummyBearBehaviour>("prefabs/puzzle/gummybear"), board.transform);
        bear.InitBear(2, 0, 2);
        Place(bear, 0, 2);
        EngineHost.Run(2);
        for (int row = 1; row >= 0; row--)
        {
            game.nextTurn();
            RunSeconds(1f);
            Assert.Equal(row, bear.mRow);
            Assert.Same(bear.gameObject, board.listCandies[0][row]);
        }
        Assert.Equal((1, 2), (a.mRow, b.mRow));
        Assert.Equal(new[] { bear }, game.GummyBearsOnTop);
        game.nextTurn();
        RunSeconds(1f);
        Assert.Equal(GameInstanceBehaviour.State.END, game.state);
        Assert.NotNull(Object.FindObjectOfType<Dialog>());
        Assert.False(board.isTouchEnable);

        board.purchaseMoreTurnSuccess();
        RunSeconds(3f);
        Assert.Equal(GameConsts.DEFAULT_GAME_TURN + 5, game.maxTurn);
        Assert.Equal(GameInstanceBehaviour.State.START, game.state);
        Assert.Equal((State.KNOCKOUT, State.KNOCKOUT), (a.state, b.state));
        Assert.Equal(2, bear.mRow);
        bear.hit();
        RunSeconds(2f);
        Assert.Equal("0", counter.text);
        Assert.Equal(1, baking.numOfBearCollected);
        Assert.True(bear == null);
    }

    static T Spine<T>(Component parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        go.AddComponent<SkeletonAnimation>();
        return go.AddComponent<T>();
    }

    [Theory] // stars fly into the bar, 5 points each; a full bar levels up and the overflow goes on, up to level 16.
    [InlineData(1, 8, 2, 2, 8f / 15, 2)]
    [InlineData(15, 70, 3, 16, 5f / 85, 16)]
    [InlineData(16, 80, 1, 16, 1f, 0)]
    [InlineData(1, 8, 0, 1, 8f / 10, 0)] // no star: the bar still goes
    public void EndProgressAddsStarsAndLevelsUp(int level, int exp, int stars, int endLevel, float bar, int reached)
    {
        List<object> earned = new List<object>(), collectedStars = new List<object>();
        EventDispatcher.Instance.RegisterListener(EventID.OnEarnStars, earned.Add);
        EventDispatcher.Instance.RegisterListener(EventID.OnCollect, collectedStars.Add);
        EndProgressBehaviour end = EndBar();
        int finished = 0;

        end.Init(level, exp, stars, () => finished++);
        RunSeconds(15f);
        Assert.Equal(1, finished);
        Assert.False(end.gameObject.activeSelf);
        Assert.Equal(endLevel.ToString(), end.txtlevel.GetComponent<TextMesh>().text);
        Assert.Equal(bar, end.bar.GetChild(0).localScale.x, 3);
        Assert.Equal(reached, PlayerData.Current.levelReachInWeek);
        Assert.Equal(new object[] { stars }, earned);
        Assert.Equal(stars, collectedStars.FindAll(s => (string)s == "10.0").Count);
    }

    // The scene's end bar: the stars under its second child, the bar with its fill and last piece, the level number.
    static EndProgressBehaviour EndBar()
    {
        EndProgressBehaviour end = Make<SkeletonAnimation>("end").gameObject.AddComponent<EndProgressBehaviour>();
        Child(end, "bg");
        GameObject form = Child(end, "form");
        for (int i = 0; i < 3; i++)
        {
            Spine<SpineAnimationBehaviour>(form.transform, "star" + i);
        }
        end.bar = Child(end, "bar").transform;
        Child(Child(end.bar, "scale").transform, "fill").AddComponent<SpriteRenderer>();
        GameObject last = Child(end.bar, "last");
        last.AddComponent<SpriteRenderer>();
        Spine<SpineAnimationBehaviour>(last.transform, "effect");
        end.txtlevel = Child(end, "level").AddComponent<BitmapNumber>();
        end.txtlevel.gameObject.AddComponent<TextMesh>();
        end.speed = 1;
        end.scaleW = 4;
        return end;
    }

    [Fact] // A round is won once every counter is at 0 and the board settles: it ends, counts the win and the end bar
    // shows a star per turn left; when the bar is done the player keeps its level and points and goes back to the garden.
    public void ClearedCountersWinTheRound()
    {
        LoadingScreenTests.LoadingScreen();
        Board<BoardBehaviours>(3, 2, (int)GameMode.Type.CLASSIC);
        game.endProgress = EndBar();
        game.endProgress.gameObject.SetActive(false);
        Counter(1, 1); // the feed round's fish
        Piece<CandyBehaviour>(6, 0, 1);
        Piece<CandyBehaviour>(6, 1, 1);
        Piece<CandyBehaviour>(6, 2, 0, true); // falls into a line with the others
        RunSeconds(3f);
        Assert.Equal(GameInstanceBehaviour.State.END, game.state);
        Assert.Equal(1, GameConsts.NumOfPuzzle);
        Assert.True(game.endProgress.gameObject.activeSelf);
        Assert.Equal(GameConsts.DEFAULT_GAME_TURN, PlayerPrefs.GetInt("CurrentTimeEarnStars")); // no turn spent
        RunSeconds(15f);
        Assert.Equal(GameConsts.DEFAULT_SCENE_SIMULATION_NAME, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Restart(); // three stars of 5 on a level-1 bar of 10: level 2 with 5 points, kept in the saved data
        Assert.Equal((2, 5), (PlayerData.Current.level, PlayerData.Current.exp));
    }

    [Fact] // the round's figures under their analytics names, with the map id taken when the round starts.
    public void AnalyticsPropNamesTheRoundsFigures()
    {
        GameModel.Instance.mapId = "map12";
        InGameAnalyticsProp prop = new InGameAnalyticsProp { CatPawUsed = 2, MoveLeft = 4, WinMatch3 = 1, WinLoseRatio = 0.5f };
        GameModel.Instance.mapId = "map13";
        IDictionary<string, object> figures = prop.ToDictionary();
        Assert.Equal("map12", figures["match3MapID"]);
        Assert.Equal(new object[] { 2, 0, 0, 0, 4, 1, 0, 0.5f }, new[] { "catPawUsed", "catGallopUsed", "catAngelUsed", "moreTurnUsed", "movesLeft", "winMatch3", "loseMatch3", "winLoseRatio" }.Select(k => figures[k]));
    }
}
