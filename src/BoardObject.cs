using UnityEngine;

/// <summary>
/// A piece on the match-3 board: its id and cell, whether it blocks (bento, ice, gift part) and
/// the ice cube on it.
/// </summary>
public class BoardObject : SpineAnimationBehaviour
{
    public int mID;
    public int mCol;
    public int mRow;
    public bool isBlock;
    public IceCubeBehaviour iceCube;
    protected bool isCollectable;
    protected string currentSkin;
    protected bool isPauseGame;

    /// <summary>
    /// A piece with no moves of its own always rests.
    /// </summary>
    public virtual bool IsInNormalState()
    {
        return true;
    }

    public virtual bool IsInWaitExplodeState()
    {
        return false;
    }

    public virtual void waitExplode()
    {
    }

    public virtual void hint(string animname)
    {
    }

    public virtual void normalize()
    {
    }

    /// <summary>
    /// The hit of a piece that does not move: an ice cube on it takes the hit in its place; else it
    /// leaves every cell it holds and a round that collects its kind counts it.
    /// </summary>
    protected void clearFromBoard()
    {
        if (iceCube != null)
        {
            iceCube.GetHit();
            return;
        }
        var board = BoardBehaviours.Instance;
        for (int col = 0; col < board.boardColumn; col++)
        {
            for (int row = 0; row < board.boardRow; row++)
            {
                if (board.listCandies[col][row] == gameObject)
                {
                    board.listCandies[col][row] = null;
                }
            }
        }
        board.removeBoardObjectFromCross(this);
        board.collectReward(mID);
        board.updateRewardText();
        Destroy(gameObject);
    }
}
