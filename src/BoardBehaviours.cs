using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The match-3 board: boardColumn by boardRow cells (row 0 at the top) holding board objects, with a
/// tile in every cell that is not a hole. It takes the player's touch and swipe, hits lines of three,
/// explodes powered candies, and keeps the collect counters and the fireworks count.
/// </summary>
public class BoardBehaviours : MonoBehaviour
{
    public static BoardBehaviours Instance { get; private set; }

    public int boardColumn;
    public int boardRow;
    public float boardTileW;
    public float boardTileH;
    /// <summary>
    /// Cells (col, row) without a tile.
    /// </summary>
    public List<Vector2> holes = new List<Vector2>();
    public GameObject[][] listCandies;
    public BoardTileBehaviour[][] listTiles;
    /// <summary>
    /// What is left to collect, with each counter's text and the place pieces fly to.
    /// </summary>
    public List<CollectPiece> listCollect = new List<CollectPiece>();
    public Text[] collectTexts = new Text[0];
    public Transform[] collectTransforms = new Transform[0];
    /// <summary>
    /// Blocked objects: a piece beside one crosses diagonally into the free cell under it.
    /// </summary>
    public List<BoardObject> listCross = new List<BoardObject>();
    public int numOfFireworks;
    /// <summary>
    /// The candy that refills a column from the top.
    /// </summary>
    public CandyBehaviour candyPrefab;
    public int numOfMoreTurn = 5;
    public bool isInFirstTimeTutorial;
    public bool isTouchEnable = true;

    private BoardObject touchObject;

    private void Awake()
    {
        Instance = this;
        listCandies = new GameObject[boardColumn][];
        listTiles = new BoardTileBehaviour[boardColumn][];
        for (int col = 0; col < boardColumn; col++)
        {
            listCandies[col] = new GameObject[boardRow];
            listTiles[col] = new BoardTileBehaviour[boardRow];
            for (int row = 0; row < boardRow; row++)
            {
                if (!holes.Contains(new Vector2(col, row)))
                {
                    var tile = new GameObject("tile").AddComponent<BoardTileBehaviour>();
                    tile.transform.SetParent(transform);
                    tile.transform.localPosition = getBoardPositionWithColRow(col, row);
                    listTiles[col][row] = tile;
                }
            }
        }
    }

    private void Update()
    {
        refill();
        for (int i = 0; i < listCross.Count; i++)
        {
            int col = listCross[i].mCol;
            int row = listCross[i].mRow + 1;
            if (IsBoardHaveHoleAtColRow(col, row) || !IsCandyNullAtColRow(col, row))
            {
                continue;
            }
            for (int side = -1; side <= 1; side += 2)
            {
                var obj = getBoardObjectWithColRow(col + side, row - 1);
                if (obj != null && !obj.isBlock && obj.IsInNormalState() && obj.GetComponent<ICrossable>() != null && !IsCandyNullAtColRow(col + side, row))
                {
                    obj.GetComponent<ICrossable>().cross(col, row, getBoardPositionWithColRow(col, row));
                    break;
                }
            }
        }
    }

    /// <summary>
    /// A free top cell of a column (its first row that is not a hole) takes a new candy of the round's
    /// ids, which falls in from above it.
    /// </summary>
    private void refill()
    {
        for (int col = 0; col < boardColumn; col++)
        {
            int row = 0;
            while (row < boardRow && IsBoardHaveHoleAtColRow(col, row))
            {
                row++;
            }
            if (IsCandyNullAtColRow(col, row))
            {
                int id = UnityEngine.Random.Range(0, GameModel.Instance.candynamelist.Length);
                var candy = PoolController.Instance.getFromPool(candyPrefab, transform);
                candy.transform.localPosition = getBoardPositionWithColRow(col, row - 1);
                candy.InitGen(id, col, row, GameModel.Instance.candynamelist[id], getBoardPositionWithColRow(col, row), false);
                listCandies[col][row] = candy.gameObject;
            }
        }
    }

    private bool IsInBoard(int col, int row)
    {
        return col >= 0 && col < boardColumn && row >= 0 && row < boardRow;
    }

    /// <summary>
    /// Local position of a cell's centre; the board is centred on its transform.
    /// </summary>
    public Vector3 getBoardPositionWithColRow(int col, int row)
    {
        return new Vector3((col - (boardColumn - 1) / 2f) * boardTileW, ((boardRow - 1) / 2f - row) * boardTileH, 0);
    }

    public BoardObject getBoardObjectAtPosition(Vector3 screenPosition)
    {
        var local = (MonoSingleton<GameInstanceBehaviour>.Instance.GamePlayCamera.ScreenToWorldPoint(screenPosition) - transform.position) / transform.localScale.x;
        int col = Mathf.RoundToInt(local.x / boardTileW + (boardColumn - 1) / 2f);
        int row = Mathf.RoundToInt((boardRow - 1) / 2f - local.y / boardTileH);
        return getBoardObjectWithColRow(col, row);
    }

    public BoardObject getBoardObjectWithColRow(int col, int row)
    {
        if (!IsInBoard(col, row) || listCandies[col][row] == null)
        {
            return null;
        }
        return listCandies[col][row].GetComponent<BoardObject>();
    }

    public CandyBehaviour getCandyScriptWithColRow(int col, int row)
    {
        var obj = getBoardObjectWithColRow(col, row);
        return obj != null ? obj.GetComponent<CandyBehaviour>() : null;
    }

    public BoardTileBehaviour getTileScriptWithColRow(int col, int row)
    {
        return IsInBoard(col, row) ? listTiles[col][row] : null;
    }

    public bool IsBoardHaveHoleAtColRow(int col, int row)
    {
        return getTileScriptWithColRow(col, row) == null;
    }

    public bool IsBoardTileNormalAtColRow(int col, int row)
    {
        return !IsBoardHaveHoleAtColRow(col, row);
    }

    public bool IsCandyNullAtColRow(int col, int row)
    {
        return IsInBoard(col, row) && listCandies[col][row] == null;
    }

    public bool IsBoardObjectHitable(BoardObject obj)
    {
        return obj.GetComponent<IHitable>() != null;
    }

    public void updateObjectInList(int oldCol, int oldRow, int newCol, int newRow)
    {
        listCandies[newCol][newRow] = listCandies[oldCol][oldRow];
        listCandies[oldCol][oldRow] = null;
    }

    public void removeCandyFromList(CandyBehaviour candy)
    {
        if (IsInBoard(candy.mCol, candy.mRow) && listCandies[candy.mCol][candy.mRow] == candy.gameObject)
        {
            listCandies[candy.mCol][candy.mRow] = null;
        }
    }

    public void returnToPool(CandyBehaviour candy)
    {
        removeCandyFromList(candy);
        PoolController.Instance.returnToPool(candy);
    }

    public void removeBoardObjectFromCross(BoardObject obj)
    {
        listCross.Remove(obj);
    }

    public void removeFireworks()
    {
        numOfFireworks--;
    }

    /// <summary>
    /// A piece of kind id is collected: its counter needs one less. A fish in a feed round counts
    /// as kind 1 (CandyBehaviour.normalCatchOut), a gift as its gift type.
    /// </summary>
    public void collectReward(int id)
    {
        var piece = listCollect.Find(p => p.CollectID == id);
        if (piece != null && piece.CollectNum > 0)
        {
            piece.CollectNum--;
        }
    }

    public void updateRewardText()
    {
        for (int i = 0; i < listCollect.Count; i++)
        {
            collectTexts[i].text = listCollect[i].CollectNum.ToString();
        }
    }

    /// <summary>
    /// The counter a collected piece of this id flies to, or null when the round doesn't ask for it.
    /// </summary>
    public Transform GetDestinatonCollectTransform(int candyId)
    {
        int index = listCollect.FindIndex(p => p.CollectID == candyId);
        return index >= 0 ? collectTransforms[index] : null;
    }

    /// <summary>
    /// Clears by the candy's power: 2 its row, 3 its column, 4 the square around it, 5 every candy
    /// of the given id. Powered candies caught in it explode in turn.
    /// </summary>
    public void explodeCandy(CandyBehaviour candy, int id, int col, int row)
    {
        removeCandyFromList(candy);
        candy.disappearSpecial();
        int pow = candy.mPow;
        for (int c = 0; c < boardColumn; c++)
        {
            for (int r = 0; r < boardRow; r++)
            {
                var obj = getBoardObjectWithColRow(c, r);
                if (obj == null || obj.GetComponent<IHitable>() == null)
                {
                    continue;
                }
                if ((pow == GameConsts.DEFAULT_CANDY_SPECIAL_LINE_LEFTRIGHT && r == row)
                    || (pow == GameConsts.DEFAULT_CANDY_SPECIAL_LINE_TOPDOWN && c == col)
                    || (pow == GameConsts.DEFAULT_CANDY_SPECIAL_SQUARE && Mathf.Abs(c - col) <= 1 && Mathf.Abs(r - row) <= 1)
                    || (pow == GameConsts.DEFAULT_CANDY_SPECIAL_SPHERE && obj.GetComponent<CandyBehaviour>() != null && obj.mID == id))
                {
                    obj.GetComponent<IHitable>().hit();
                }
            }
        }
    }

    public void enableBoardTouch()
    {
        isTouchEnable = true;
    }

    public void startTouch(Vector3 screenPosition)
    {
        if (isTouchEnable && MonoSingleton<GameInstanceBehaviour>.Instance.state == GameInstanceBehaviour.State.START)
        {
            touchObject = getBoardObjectAtPosition(screenPosition);
        }
    }

    public void startRelease()
    {
        touchObject = null;
    }

    /// <summary>
    /// Swaps the touched piece with its neighbour: 1 left, 2 up, 3 right, 4 down.
    /// </summary>
    public void swipe(int direction)
    {
        var first = touchObject;
        touchObject = null;
        if (first == null)
        {
            return;
        }
        int col = first.mCol + (direction == GameConsts.DEFAULT_SWIPE_DIRECTION_LEFT ? -1 : direction == GameConsts.DEFAULT_SWIPE_DIRECTION_RIGHT ? 1 : 0);
        int row = first.mRow + (direction == GameConsts.DEFAULT_SWIPE_DIRECTION_UP ? -1 : direction == GameConsts.DEFAULT_SWIPE_DIRECTION_DOWN ? 1 : 0);
        var second = getBoardObjectWithColRow(col, row);
        if (second == null || first.isBlock || second.isBlock || !first.IsInNormalState() || !second.IsInNormalState()
            || first.GetComponent<ISwapable>() == null || second.GetComponent<ISwapable>() == null)
        {
            return;
        }
        StartCoroutine(swapProcess(first, second));
    }

    private void swapObjects(BoardObject first, BoardObject second)
    {
        int col = first.mCol;
        int row = first.mRow;
        listCandies[col][row] = second.gameObject;
        listCandies[second.mCol][second.mRow] = first.gameObject;
        first.GetComponent<ISwapable>().swap(second.mCol, second.mRow, getBoardPositionWithColRow(second.mCol, second.mRow));
        second.GetComponent<ISwapable>().swap(col, row, getBoardPositionWithColRow(col, row));
    }

    /// <summary>
    /// Once both pieces arrive: a colour bomb explodes every piece of the other's id; otherwise the
    /// lines of three or more through them are hit (see matchSwapped). Either spends the turn;
    /// without one they swap back.
    /// </summary>
    private IEnumerator swapProcess(BoardObject first, BoardObject second)
    {
        isTouchEnable = false;
        swapObjects(first, second);
        yield return new WaitUntil(() => first.IsInNormalState() && second.IsInNormalState());
        bool moved = true;
        var bomb = colourBomb(first) ?? colourBomb(second);
        if (bomb != null)
        {
            var other = bomb == first ? second : first;
            explodeCandy(bomb, other.mID, bomb.mCol, bomb.mRow);
        }
        else
        {
            var matched = new HashSet<BoardObject>();
            moved = matchSwapped(first, matched) | matchSwapped(second, matched);
            hitAll(matched);
        }
        if (moved)
        {
            MonoSingleton<GameInstanceBehaviour>.Instance.nextTurn();
        }
        else
        {
            swapObjects(first, second);
        }
        isTouchEnable = true;
    }

    private CandyBehaviour colourBomb(BoardObject obj)
    {
        var candy = obj.GetComponent<CandyBehaviour>();
        return candy != null && candy.mPow == GameConsts.DEFAULT_CANDY_SPECIAL_SPHERE ? candy : null;
    }

    /// <summary>
    /// The swapped piece's lines of three or more. A plain candy in a bigger shape keeps a power
    /// (the bigger wins): a line of five the colour bomb, a row and a column crossing at it the
    /// square, a line of four the line power of its axis; the rest of its match unifies into its
    /// cell and it reveals the power. Any other match goes into matched. Returns whether it matched.
    /// </summary>
    private bool matchSwapped(BoardObject obj, HashSet<BoardObject> matched)
    {
        var row = line(obj, 1, 0);
        var column = line(obj, 0, 1);
        int pow = row.Count >= 5 || column.Count >= 5 ? GameConsts.DEFAULT_CANDY_SPECIAL_SPHERE
            : row.Count >= 3 && column.Count >= 3 ? GameConsts.DEFAULT_CANDY_SPECIAL_SQUARE
            : row.Count == 4 ? GameConsts.DEFAULT_CANDY_SPECIAL_LINE_LEFTRIGHT
            : column.Count == 4 ? GameConsts.DEFAULT_CANDY_SPECIAL_LINE_TOPDOWN : 0;
        var match = new HashSet<BoardObject>();
        addLines(match, row, column);
        var candy = obj.GetComponent<CandyBehaviour>();
        bool keeps = pow > 0 && candy.mPow == 0;
        if (keeps)
        {
            // Fireworks and bears never become power candies: they keep power 0 and clear as a line.
            candy.setPowerCandy(pow);
            keeps = candy.mPow == pow;
        }
        if (!keeps)
        {
            matched.UnionWith(match);
            return match.Count > 0;
        }
        match.Remove(obj);
        foreach (var other in match)
        {
            removeCandyFromList((CandyBehaviour)other);
            ((CandyBehaviour)other).unify(getBoardPositionWithColRow(obj.mCol, obj.mRow));
        }
        candy.reveal(pow);
        Singleton<SoundController>.Instance.playSound(pow == GameConsts.DEFAULT_CANDY_SPECIAL_SPHERE ? GameConsts.DEFAULT_SOUND_MATCH5_INDEX
            : pow == GameConsts.DEFAULT_CANDY_SPECIAL_SQUARE ? GameConsts.DEFAULT_SOUND_MATCH33_INDEX : GameConsts.DEFAULT_SOUND_MATCH4_INDEX);
        return true;
    }

    /// <summary>
    /// Lines of three or more that falling and refilled pieces made once the board has settled;
    /// each piece is hit once. Returns whether there were any.
    /// </summary>
    public bool hitLines()
    {
        var matched = new HashSet<BoardObject>();
        for (int col = 0; col < boardColumn; col++)
        {
            for (int row = 0; row < boardRow; row++)
            {
                var obj = getBoardObjectWithColRow(col, row);
                if (obj != null)
                {
                    addLines(matched, line(obj, 1, 0), line(obj, 0, 1));
                }
            }
        }
        hitAll(matched);
        return matched.Count > 0;
    }

    private void addLines(HashSet<BoardObject> matched, params List<BoardObject>[] lines)
    {
        foreach (var found in lines)
        {
            if (found.Count >= 3)
            {
                matched.UnionWith(found);
            }
        }
    }

    /// <summary>
    /// Each piece still resting in its cell takes one hit: a powered piece's explosion may already
    /// have hit the others.
    /// </summary>
    private void hitAll(HashSet<BoardObject> matched)
    {
        foreach (var obj in matched)
        {
            if (getBoardObjectWithColRow(obj.mCol, obj.mRow) == obj && obj.IsInNormalState())
            {
                obj.GetComponent<IHitable>().hit();
            }
        }
    }

    /// <summary>
    /// The resting candies of obj's id in a row (dcol 1) or a column (drow 1) through it, obj
    /// included. A blocked piece (bento, ice) takes no part.
    /// </summary>
    private List<BoardObject> line(BoardObject obj, int dcol, int drow)
    {
        var line = new List<BoardObject>() { obj };
        if (obj.GetComponent<CandyBehaviour>() == null || obj.isBlock)
        {
            return line;
        }
        for (int side = -1; side <= 1; side += 2)
        {
            for (int i = 1; ; i++)
            {
                var other = getCandyScriptWithColRow(obj.mCol + dcol * side * i, obj.mRow + drow * side * i);
                if (other == null || other.mID != obj.mID || other.isBlock || !other.IsInNormalState())
                {
                    break;
                }
                line.Add(other);
            }
        }
        return line;
    }

    /// <summary>
    /// Every piece rests with no free cell right below it, and no firework is flying.
    /// </summary>
    public virtual bool IsBoardStable()
    {
        for (int col = 0; col < boardColumn; col++)
        {
            for (int row = 0; row < boardRow; row++)
            {
                var obj = getBoardObjectWithColRow(col, row);
                if (obj != null && (!obj.IsInNormalState() || (!obj.isBlock && !IsBoardHaveHoleAtColRow(col, row + 1) && IsCandyNullAtColRow(col, row + 1))))
                {
                    return false;
                }
            }
        }
        return MonoSingleton<GameInstanceBehaviour>.Instance.FireworksFlying.Count == 0;
    }

    /// <summary>
    /// Bought turns: bears that climbed out are dropped back to the bottom and play resumes.
    /// </summary>
    public void purchaseMoreTurnSuccess()
    {
        var game = MonoSingleton<GameInstanceBehaviour>.Instance;
        game.maxTurn += numOfMoreTurn;
        foreach (var bear in game.GummyBearsOnTop.ToArray())
        {
            bear.DropToBottom();
        }
        enableBoardTouch();
        game.black.turnOff();
        PowerUpManager.Instance.enableTouchPowerUp(-1);
        game.switchReadyState();
    }
}
