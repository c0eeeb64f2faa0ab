/*
 * Checks Match-3 pieces on small hand-built boards: ice cubes losing levels, fireworks choosing
 * targets by mode, gifts of size 1 to 3 falling as a block and being collected, and fireworks with
 * too few targets. Each test makes a board of one mode, places pieces with Piece and Place, and
 * runs simulated seconds. It then checks piece state, counters, the board's firework tally and
 * that pooled objects went back.
 */
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;
using State = CandyBehaviour.State;

namespace Match3;

public class PieceTests : Match3Scene
{
    [Theory] // an ice cube blocks its piece and loses a level a hit; at 0 it goes and frees the piece (a cupcake stays blocked).
    [InlineData(1, false)]
    [InlineData(3, false)]
    [InlineData(6, false)]
    [InlineData(2, true)]
    public void IceCubeLosesALevelAHit(int level, bool cupcake)
    {
        // The parent is added to listCross so the test can see it removed when the ice goes.
        Board<BoardBehaviours>(1, 1, (int)GameMode.Type.CLASSIC);
        BoardObject parent = cupcake ? Make<CupcakeBehaviour>() : Piece<CandyBehaviour>(0, 0, 0);
        board.listCross.Add(parent);
        IceCubeBehaviour ice = Make<SkeletonAnimation>("ice").gameObject.AddComponent<SpineAnimationBehaviour>().gameObject.AddComponent<IceCubeBehaviour>();
        // The ice type counts up from TILE_TYPE_ICE_CUBE_LV1, so level 3 gives LV1 + 2 and takes
        // three hits.
        ice.InitIceCube(parent, GameModel.Instance.TILE_TYPE_ICE_CUBE_LV1 + level - 1);
        for (int i = 0; i < level; i++)
        {
            Assert.True(parent.isBlock);
            Assert.Same(ice, parent.iceCube);
            // A candy takes hits through IHitable, while the cupcake's ice is hit directly; 1.1
            // seconds lets each hit finish before the next one.
            if (parent is IHitable piece)
            {
                piece.hit();
                piece.hit(); // while the hit plays, no second level goes
            }
            else
            {
                ice.GetHit();
            }
            RunSeconds(1.1f);
        }
        Assert.True(ice == null);
        Assert.Null(parent.iceCube);
        Assert.Equal(cupcake, parent.isBlock);
        Assert.Equal(cupcake, board.listCross.Contains(parent));
        if (!cupcake)
        {
            Assert.Equal(State.NORMAL, ((CandyBehaviour)parent).state);
        }
    }

    [Theory] // a hit firework flies to the target of its mode's first priority and hits it; a pack fires three by priority.
    [InlineData(GameMode.Type.CLASSIC, false, "fish", 0)]
    [InlineData(GameMode.Type.LOCKET, false, "bento", 0)]
    [InlineData(GameMode.Type.BAKING, false, "z", 0)]
    [InlineData(GameMode.Type.GIFT, false, "z", 0)]
    [InlineData(GameMode.Type.CLASSIC, true, "fish bento", 1)]
    public void FireworkHitsItsTargetByPriority(GameMode.Type mode, bool pack, string hit, int othersHit)
    {
        Board<BoardBehaviours>(3, 2, (int)mode);
        // Baking collects ID 3, and the BAKING and GIFT rows expect z, the piece made with 3 as
        // its first argument.
        GameModel.Instance.BakingConfig.Normal = new NormalCollect { CollectID = new System.Collections.Generic.List<int> { 3 } };
        Counter(3, 5);
        FireworksBehaviour firework = (FireworksBehaviour)PoolController.Instance.getFromPool(Prefab<FireworksBehaviour>("prefabs/puzzle/fireworks"), board.transform);
        firework.initFireworks(5, 0, 0, pack, float.MinValue);
        Place(firework, 0, 0);
        // names matches pieces by index; the fifth slot stays null in GIFT mode, where a blocking
        // gift part takes that cell.
        CandyBehaviour[] pieces = { Piece<CandyBehaviour>(0, 1, 0, true), Piece<CandyBehaviour>(1, 0, 1), Piece<CandyBehaviour>(2, 1, 1), Piece<CandyBehaviour>(3, 2, 1), null };
        if (mode == GameMode.Type.GIFT)
        {
            GiftPartBehaviour part = Make<GiftPartBehaviour>();
            part.isBlock = true;
            part.Init(2, 0);
            Place(part, 2, 0);
        }
        else
        {
            pieces[4] = Piece<CandyBehaviour>(4, 2, 0);
        }
        string[] names = { "fish", "bento", "y", "z", "x" };
        SpineAnimationBehaviour bento = Make<SkeletonAnimation>("bento").gameObject.AddComponent<SpineAnimationBehaviour>();
        bento.Init();
        // bento counts as hit when its block is lifted, not by a state change; the pack row
        // expects fish, bento and one more, three in all.
        pieces[1].block(bento);
        Assert.Equal(1, board.numOfFireworks);

        firework.hit();
        RunSeconds(4f);
        string[] wasHit = Enumerable.Range(0, 5).Where(i => pieces[i] != null && (pieces[i].state != State.NORMAL || (i == 1 && !pieces[i].isBlock))).Select(i => names[i]).ToArray();
        Assert.Equal(hit.Split(' ').Length + othersHit, wasHit.Length);
        Assert.All(hit.Split(' '), name => Assert.Contains(name, wasHit));
        Assert.Equal(0, board.numOfFireworks);
        Assert.Empty(game.FireworksFlying);
        Assert.False(firework.gameObject.activeSelf);
    }

    [Theory] // a gift falls as one, is freed where it can fall no further (bottom, or a hole without room below), flies to its counter.
    [InlineData(1, 3, -1, 2)]
    [InlineData(2, 4, -1, 3)]
    [InlineData(3, 5, -1, 4)]
    [InlineData(1, 4, 2, 3)]
    [InlineData(2, 4, 2, 1)]
    [InlineData(2, 5, 2, 4)]
    [InlineData(3, 6, 3, 2)]
    [InlineData(3, 7, 3, 6)]
    public void GiftFallsAsOneAndIsCollected(int size, int rows, int hole, int freedRow)
    {
        // The hole spans the gift's width at one row, and -1 puts it outside the board. The rows
        // show mRow as the gift's lowest row: with size 2, rows 4 and the hole at row 2, only row
        // 3 lies below, too little for two rows, so the gift stops at 1; with rows 5, rows 3 and 4
        // fit, so it ends at 4.
        BoardGiftBehaviour gifts = Board<BoardGiftBehaviour>(size, rows, (int)GameMode.Type.GIFT, Enumerable.Range(0, size).Select(c => new Vector2(c, hole)).ToArray());
        UnityEngine.UI.Text counter = Counter(size, 2);
        Prefab<GiftPartBehaviour>("prefabs/puzzle/giftpart");
        Prefab<SpineAnimationBehaviour>("prefabs/puzzle/fakegift");
        int freedAt = -1;
        BoardObject gift;
        if (size == 1)
        {
            Gift11Behaviour gift11 = Object.Instantiate(Prefab<Gift11Behaviour>("prefabs/puzzle/gift11"));
            // Speeds of 5 let the fall end well inside the 6 seconds run below.
            gift11.downSpeed = gift11.downMax = gift11.CatchOutSpeed = 5;
            gift11.InitGen(1, 0, 0, "gift", board.getBoardPositionWithColRow(0, 0));
            gift = gift11;
        }
        else
        {
            Gift22Behaviour gift22 = Object.Instantiate(size == 2 ? Prefab<Gift22Behaviour>("prefabs/puzzle/gift22") : Prefab<Gift33Behaviour>("prefabs/puzzle/gift33"));
            gift22.downSpeed = gift22.downMax = gift22.CatchOutSpeed = 5;
            // A row of size - 1 puts the larger gift's top at row 0.
            Place(gift22, 0, size - 1);
            gift22.InitGen(size, 0, size - 1, "gift", board.getBoardPositionWithColRow(0, size - 1));
            gift = gift22;
        }
        Place(gift, 0, size - 1);
        gifts.listGift.Add(gift);
        // Records the gift's row when OnCollect is posted, which is the row where it was freed.
        EventDispatcher.Instance.RegisterListener(EventID.OnCollect, o => freedAt = gift.mRow);
        RunSeconds(6f);
        Assert.Equal(new object[] { size + ".0" }, collected);
        Assert.Equal(freedRow, freedAt);
        Assert.Equal("1", counter.text);
        Assert.Empty(gifts.listGift);
        Assert.True(gift == null);
        // Once the gift leaves, every cell is empty or a candy, so no gift part is left behind.
        Assert.All(board.listCandies, column => Assert.All(column, cell => Assert.True(cell == null || cell.GetComponent<CandyBehaviour>() != null)));
        Assert.True(gifts.IsBoardStable());
    }

    [Fact] // A firework in a locket round flies to the locket: the hit clears it and counts it, the firework goes back to the pool.
    public void FireworkClearsALocketAndCountsIt()
    {
        // The locket's mID matches counter ID 20, so clearing it moves that counter to 1.
        Board<BoardBehaviours>(2, 1, (int)GameMode.Type.LOCKET);
        UnityEngine.UI.Text counter = Counter(20, 2);
        FireworksBehaviour firework = (FireworksBehaviour)PoolController.Instance.getFromPool(Prefab<FireworksBehaviour>("prefabs/puzzle/fireworks"), board.transform);
        firework.initFireworks(5, 0, 0, false, float.MinValue);
        Place(firework, 0, 0);
        Locket11Behaviour locket = Make<Locket11Behaviour>();
        locket.mID = 20;
        Place(locket, 1, 0);
        firework.hit();
        RunSeconds(4f);
        Assert.True(locket == null);
        Assert.Equal("1", counter.text);
        Assert.False(firework.gameObject.activeSelf);
        Assert.Empty(game.FireworksFlying);
    }

    [Theory] // with fewer targets than it fires (none for a lone firework), a firework hits those there are and goes back to the pool.
    [InlineData(false, 0)]
    [InlineData(true, 1)]
    [InlineData(true, 2)]
    public void FireworkWithTooFewTargetsHitsThoseAndIsPooled(bool pack, int others)
    {
        // One column more than the targets leaves column 0 for the firework.
        Board<BoardBehaviours>(others + 1, 1, (int)GameMode.Type.CLASSIC);
        FireworksBehaviour firework = (FireworksBehaviour)PoolController.Instance.getFromPool(Prefab<FireworksBehaviour>("prefabs/puzzle/fireworks"), board.transform);
        firework.initFireworks(5, 0, 0, pack, float.MinValue);
        Place(firework, 0, 0);
        CandyBehaviour[] pieces = Enumerable.Range(1, others).Select(col => Piece<CandyBehaviour>(col, col, 0)).ToArray();
        firework.hit();
        RunSeconds(4f);
        Assert.All(pieces, piece => Assert.NotEqual(State.NORMAL, piece.state));
        Assert.Equal(0, board.numOfFireworks);
        Assert.Empty(game.FireworksFlying);
        Assert.False(firework.gameObject.activeSelf);
    }
}
