/// <summary>
/// A jam jar; in baking rounds the piece below it is what gets hit.
/// </summary>
public class JamjarBehaviour : BoardObject
{
}
