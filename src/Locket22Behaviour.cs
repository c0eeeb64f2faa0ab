/// <summary>
/// A 2×2 locket, the goal of a locket round.
/// </summary>
public class Locket22Behaviour : BoardObject, IHitable
{
    public void hit()
    {
        clearFromBoard();
    }
}
