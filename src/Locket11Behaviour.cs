/// <summary>
/// A 1×1 locket, the goal of a locket round.
/// </summary>
public class Locket11Behaviour : BoardObject, IHitable
{
    public void hit()
    {
        clearFromBoard();
    }
}
