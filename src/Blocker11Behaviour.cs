/// <summary>
/// A 1×1 blocker on the board.
/// </summary>
public class Blocker11Behaviour : BoardObject, IHitable
{
    public void hit()
    {
        clearFromBoard();
    }
}
