/// <summary>
/// A cookie, collected in baking rounds.
/// </summary>
public class CookieBehaviour : BoardObject, IHitable
{
    public void hit()
    {
        clearFromBoard();
    }
}
