/// <summary>
/// A metal block: it never breaks, so fireworks never aim at it.
/// </summary>
public class MetalBehaviour : BoardObject
{
}
