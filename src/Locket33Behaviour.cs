/// <summary>
/// A 3×3 locket, the goal of a locket round.
/// </summary>
public class Locket33Behaviour : BoardObject, IHitable
{
    public void hit()
    {
        clearFromBoard();
    }
}
