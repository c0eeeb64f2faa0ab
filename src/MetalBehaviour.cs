/// <summary>
/// A metal block: it never breaks, so a hit leaves it as it is.
/// </summary>
public class MetalBehaviour : BoardObject, IHitable
{
    public void hit()
    {
    }
}
