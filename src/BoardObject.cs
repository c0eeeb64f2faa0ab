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
}
