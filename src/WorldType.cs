/// <summary>
/// Three worlds with explicit values 0 to 2, Earth being the default.
/// </summary>
public enum WorldType
{
    Earth = 0,
    Sky = 1,
    WonderLand = 2
}
