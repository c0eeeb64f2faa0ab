/// <summary>
/// A rock piece on the board.
/// </summary>
public class RockBehaviour : BoardObject, IHitable
{
    public void hit()
    {
        clearFromBoard();
    }
}
