using UnityEngine;
using Xunit;
using State = CandyBehaviour.State;

namespace Match3;

public class BoardTests : Match3Scene
{
    // 3×3 candies, ids by row; GameEventBehaviour takes the pointer. START once the board settles.
    CandyBehaviour[] Grid(params int[] ids)
    {
        Board<BoardBehaviours>(3, 3, (int)GameMode.Type.CLASSIC);
        Make<GameEventBehaviour>().SwipeRate = 0.5f;
        CandyBehaviour[] pieces = new CandyBehaviour[9];
        for (int i = 0; i < 9; i++)
        {
            pieces[i] = Piece<CandyBehaviour>(ids[i], i % 3, i / 3);
        }
        EngineHost.Run(2);
        return pieces;
    }

    void Drag(Vector3 from, Vector3 to)
    {
        EngineHost.SetPointer(from, true);
        EngineHost.Run(1);
        EngineHost.SetPointer(to, false);
        EngineHost.Run(1);
    }

    [Fact] // M1: a swipe that lines up three hits the line and spends a turn; the rest falls, new candies fall in.
    public void SwipeLiningUpThreeHitsTheLine()
    {
        CandyBehaviour[] p = Grid(1, 0, 2,
                                  0, 3, 0,
                                  4, 5, 4);
        Assert.Equal(GameInstanceBehaviour.State.START, game.state);
        Drag(Screen(1, 0), Screen(1, 1));
        RunSeconds(0.5f);
        Assert.Equal(1, game.getCurrentTurn());
        Assert.All(new[] { p[1], p[3], p[5] }, c => Assert.Equal(State.KNOCKOUT, c.state));
        RunSeconds(1f);
        Assert.Same(p[0].gameObject, board.listCandies[0][1]); // fell into the cleared row
        Assert.Same(p[4].gameObject, board.listCandies[1][1]);
        CandyBehaviour top = board.getCandyScriptWithColRow(1, 0); // refilled from the top, a candy of the round
        Assert.Equal((State.NORMAL, GameModel.Instance.candynamelist[top.mID]), (top.state, top.getCurrentSkin()));
    }

    [Theory] // The drag's dominant axis picks the neighbour; a tie is vertical. No line: they swap back.
    [InlineData(1f, 0.2f, 2, 1)]
    [InlineData(-1f, 0.2f, 0, 1)]
    [InlineData(0.2f, 1f, 1, 0)]
    [InlineData(0.2f, -1f, 1, 2)]
    [InlineData(1f, 1f, 1, 0)]
    [InlineData(-1f, -1f, 1, 2)]
    [InlineData(0.2f, 0.2f, 1, 1)] // too short: a tap release
    public void SwipeDirectionIsTheDominantAxis(float dx, float dy, int col, int row)
    {
        CandyBehaviour[] p = Grid(0, 1, 2, 3, 4, 5, 6, 7, 8);
        Vector3 start = Screen(1, 1);
        Drag(start, cam.WorldToScreenPoint(cam.ScreenToWorldPoint(start) + new Vector3(dx, dy, 0)));
        EngineHost.Run(1);
        Assert.Equal((col, row), (p[4].mCol, p[4].mRow));
        RunSeconds(1f);
        Assert.Equal((1, 1), (p[4].mCol, p[4].mRow));
        Assert.Same(p[4].gameObject, board.listCandies[1][1]);
        Assert.Equal(0, game.getCurrentTurn());
    }

    [Theory] // A selected power-up spends one of its count and hits the piece pressed; not in the first-time tutorial.
    [InlineData(TypeOfPowerUps.CatPaw, false)]
    [InlineData(TypeOfPowerUps.CatGallob, false)]
    [InlineData(TypeOfPowerUps.CatAngle, false)]
    [InlineData(TypeOfPowerUps.CatPaw, true)]
    public void SelectedPowerUpActsOnThePressedPiece(TypeOfPowerUps type, bool tutorial)
    {
        CandyBehaviour[] p = Grid(0, 1, 2, 3, 4, 5, 6, 7, 8);
        PlayerData.Current.powerupbreak = PlayerData.Current.powerupclear = PlayerData.Current.powerupdestroy = 2;
        PowerUpBehaviour powerUp = Make<PowerUpBehaviour>();
        powerUp.type = type;
        powerUp.txtQuality = Make<UnityEngine.UI.Text>();
        powerUps.listPowerUp = new[] { powerUp };
        board.isInFirstTimeTutorial = tutorial;
        powerUp.SendMessage("OnMouseUpAsButton");
        Drag(Screen(2, 1), Screen(2, 1));
        int left = type == TypeOfPowerUps.CatPaw ? PlayerData.Current.powerupbreak : type == TypeOfPowerUps.CatGallob ? PlayerData.Current.powerupclear : PlayerData.Current.powerupdestroy;
        Assert.Equal(tutorial ? 2 : 1, left);
        Assert.Equal(tutorial ? State.NORMAL : State.KNOCKOUT, p[5].state);
        Assert.Equal(tutorial ? null : "1", tutorial ? null : powerUp.txtQuality.text);
        Assert.Equal(tutorial, powerUps.mPowerUpInSelect == powerUp);
    }
}
