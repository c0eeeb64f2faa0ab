/// <summary>
/// A board piece that falls into free cells below it.
/// </summary>
public interface IDownable
{
}
