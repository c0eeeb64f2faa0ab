/// <summary>
/// A board piece that reacts to a hit (a match, an explosion, a firework or a power-up).
/// </summary>
public interface IHitable
{
    void hit();
}
