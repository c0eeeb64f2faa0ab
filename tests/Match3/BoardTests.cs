using System.Linq;
using UnityEngine;
using Xunit;
using State = CandyBehaviour.State;

namespace Match3;

public class BoardTests : Match3Scene
{
    [Fact] // a swipe that lines up three hits the line and spends a turn; the rest falls, new candies fall in.
    public void SwipeLiningUpThreeHitsTheLine()
    {
        CandyBehaviour[] p = Grid(3, 1, 0, 2,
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
        CandyBehaviour[] p = Grid(3, 0, 1, 2, 3, 4, 5, 6, 7, 8);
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
        CandyBehaviour[] p = Grid(3, 0, 1, 2, 3, 4, 5, 6, 7, 8);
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

    [Theory] // A swipe into a line of four keeps the moved piece with its axis's line power, a row and a column crossing the square;
    // the rest of the match unifies into its cell and the new piece is counted.
    [InlineData(4, new[] { 6, 6, 7, 6, 8, 9, 6, 10 }, 2, 1, 2)]
    [InlineData(3, new[] { 6, 7, 8, 6, 9, 10, 11, 6, 6, 6, 12, 13 }, 0, 3, 4)]
    public void SwipeIntoFourOrAnLMakesAPoweredPiece(int cols, int[] ids, int col, int row, int pow)
    {
        CandyBehaviour[] p = Grid(cols, ids);
        CandyBehaviour moved = p[row * cols + col];
        Drag(Screen(col, row), Screen(col, row - 1));
        RunSeconds(0.3f);
        Assert.All(p.Where(c => c.mID == 6 && c != moved), c => Assert.Equal(State.UNIFY, c.state));
        RunSeconds(1.5f);
        Assert.Equal((pow, State.NORMAL, row - 1), (moved.mPow, moved.state, moved.mRow));
        Assert.Same(moved.gameObject, board.listCandies[col][row - 1]);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentTimeCreatePiece"));
        Assert.Equal(1, game.getCurrentTurn());
    }

    [Fact] // A colour bomb swapped with a piece explodes every piece of that piece's id and spends the turn.
    public void ColourBombSwapExplodesThePiecesOfTheOtherId()
    {
        CandyBehaviour[] p = Grid(3, 7, 6, 8,
                                  6, 9, 6);
        p[0].setPowerCandy(GameConsts.DEFAULT_CANDY_SPECIAL_SPHERE);
        Drag(Screen(0, 0), Screen(1, 0));
        RunSeconds(0.3f);
        Assert.Equal(State.SPECIALDISAPPEAR, p[0].state);
        Assert.All(new[] { p[1], p[3], p[5] }, c => Assert.Equal(State.KNOCKOUT, c.state));
        Assert.All(new[] { p[2], p[4] }, c => Assert.NotEqual(State.KNOCKOUT, c.state));
        Assert.Equal(1, game.getCurrentTurn());
    }

    [Fact] // A powered piece swapped into a line explodes it, and each piece of the line is hit once.
    public void PoweredPieceSwappedIntoALineHitsEachPieceOnce()
    {
        CandyBehaviour[] p = Grid(3, 6, 6, 7,
                                  8, 9, 6);
        p[5].setPowerCandy(GameConsts.DEFAULT_CANDY_SPECIAL_LINE_LEFTRIGHT);
        Drag(Screen(2, 1), Screen(2, 0));
        RunSeconds(0.3f);
        Assert.All(new[] { p[0], p[1] }, c => Assert.Equal(State.KNOCKOUT, c.state));
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentTimeCollectPiece"));
    }

    [Fact] // A line that falling pieces make is hit once the board settles, with no turn spent.
    public void LineFromFallingPiecesIsHitWithNoTurnSpent()
    {
        Board<BoardBehaviours>(3, 2, (int)GameMode.Type.CLASSIC);
        CandyBehaviour[] p = { Piece<CandyBehaviour>(6, 0, 1), Piece<CandyBehaviour>(6, 1, 1), Piece<CandyBehaviour>(6, 2, 0) };
        RunSeconds(0.6f);
        Assert.All(p, c => Assert.Equal(State.KNOCKOUT, c.state));
        Assert.Equal(0, game.getCurrentTurn());
    }
}
