/// <summary>
/// A cookie, collected in baking rounds.
/// </summary>
public class CookieBehaviour : BoardObject
{
}
