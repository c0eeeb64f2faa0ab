using Spine.Unity;
using UnityEngine;
using Xunit;
using State = CandyBehaviour.State;

namespace Match3;

public class CandyTests : Match3Scene
{
    [Theory] // a candy falls past holes into the lowest free cell and lands; -1 (taken) and -2 (only holes) stop it.
    [InlineData(2, -1, 4)]
    [InlineData(2, 3, 1)]
    [InlineData(3, -1, 2)]
    public void CandyFallsPastHolesAndLands(int hole, int taken, int landing)
    {
        Board<BoardBehaviours>(1, 5, (int)GameMode.Type.CLASSIC, new Vector2(0, hole), new Vector2(0, hole == 3 ? 4 : hole));
        CandyBehaviour candy = Piece<CandyBehaviour>(8, 0, 0); // an id no refilled candy has
        for (int row = taken; row >= 0 && row < 5; row++)
        {
            Piece<CandyBehaviour>(1, 0, row);
        }
        RunSeconds(3f);
        Assert.Equal(landing, candy.mRow);
        Assert.Same(candy.gameObject, board.listCandies[0][landing]);
        Assert.True(Vector3.Distance(board.getBoardPositionWithColRow(0, landing), candy.transform.localPosition) < 0.01f);
        Assert.Equal(State.NORMAL, candy.state);
    }

    [Fact] // a hit candy is knocked off the board into the pool; a fish flies to the fish counter.
    public void HitCandyIsKnockedOffOrAFishFliesToItsCounter()
    {
        Board<BoardBehaviours>(2, 1, (int)GameMode.Type.CLASSIC);
        UnityEngine.UI.Text fish = Counter(1, 3);
        CandyBehaviour candy = Piece<CandyBehaviour>(0, 0, 0);
        CandyBehaviour fishCandy = Piece<CandyBehaviour>(2, 1, 0, true);
        candy.hit();
        fishCandy.hit();
        Assert.Null(board.listCandies[0][0]);
        Assert.Null(board.listCandies[1][0]);
        Assert.Equal(State.KNOCKOUT, candy.state);
        Assert.Equal(State.CATCHOUT, fishCandy.state);
        RunSeconds(1.2f);
        Assert.Equal("2", fish.text);
        Assert.True(Vector3.Distance(game.fishTransform.position, fishCandy.transform.position) < 0.3f);
        RunSeconds(4f);
        Assert.False(candy.gameObject.activeSelf);
        Assert.False(fishCandy.gameObject.activeSelf);
        Assert.Same(candy, PoolController.Instance.getFromPool(Prefab<CandyBehaviour>("prefabs/puzzle/CandyBehaviour"), board.transform));
    }

    [Theory] // a powered candy is exploded by the board: 2 its row, 3 its column, 4 the square, 5 all of its id.
    [InlineData(2, "0,0 1,0 2,0")]
    [InlineData(3, "0,0 0,1 0,2")]
    [InlineData(4, "0,0 1,0 0,1 1,1")]
    [InlineData(5, "0,0 1,1 2,2")]
    public void PoweredCandyIsExplodedByTheBoard(int pow, string cleared)
    {
        Board<BoardBehaviours>(3, 3, (int)GameMode.Type.CLASSIC);
        CandyBehaviour[] pieces = new CandyBehaviour[9];
        for (int i = 0; i < 9; i++)
        {
            pieces[i] = Piece<CandyBehaviour>(i % 4 == 0 ? 1 : 7, i % 3, i / 3);
        }
        pieces[0].setPowerCandy(pow);
        pieces[0].mID = 1; // a colour bomb (-1) takes the id it is swapped with
        pieces[0].hit();
        string left = "";
        for (int i = 0; i < 9; i++)
        {
            if (board.listCandies[i % 3][i / 3] == null)
            {
                left += (left == "" ? "" : " ") + (i % 3) + "," + (i / 3);
            }
        }
        Assert.Equal(cleared, left);
        Assert.Equal(State.SPECIALDISAPPEAR, pieces[0].state);
        RunSeconds(0.25f); // pooled before the refilled candies land
        Assert.False(pieces[0].gameObject.activeSelf);
    }

    [Fact] // a hit breaks a candy's bento and the candy stays; reveal makes it special and tells the missions.
    public void HitBreaksTheBentoAndRevealMakesASpecial()
    {
        Board<BoardBehaviours>(1, 1, (int)GameMode.Type.CLASSIC);
        CandyBehaviour candy = Piece<CandyBehaviour>(2, 0, 0);
        SpineAnimationBehaviour bento = Make<SkeletonAnimation>("bento").gameObject.AddComponent<SpineAnimationBehaviour>();
        bento.Init();
        candy.block(bento);
        candy.hit();
        EngineHost.Run(1);
        Assert.True(candy.isBlock);
        RunSeconds(1.1f);
        Assert.False(candy.isBlock);
        Assert.True(bento == null);
        Assert.Same(candy.gameObject, board.listCandies[0][0]);
        System.Collections.Generic.List<object> created = new System.Collections.Generic.List<object>();
        EventDispatcher.Instance.RegisterListener(EventID.OnCreatePiece, created.Add);
        candy.reveal(3);
        Assert.Equal(new object[] { 3 }, created);
        Assert.Equal(new object[] { "2.3" }, collected);
        Assert.Equal("blue_ver", candy.skeletonAnimation.Skeleton.Skin.Name);
    }

    [Fact] // A piece beside a blocker crosses diagonally into the free cell under it.
    public void PieceBesideABlockerCrossesUnderIt()
    {
        Board<BoardBehaviours>(2, 2, (int)GameMode.Type.CLASSIC);
        CandyBehaviour blocked = Piece<CandyBehaviour>(0, 0, 0), side = Piece<CandyBehaviour>(1, 1, 0);
        Piece<CandyBehaviour>(2, 1, 1);
        blocked.isBlock = true;
        board.listCross.Add(blocked);
        RunSeconds(1f);
        Assert.Equal((0, 1), (side.mCol, side.mRow));
        Assert.Same(side.gameObject, board.listCandies[0][1]);
        Assert.Equal(0, blocked.mRow);
    }
}
