/// <summary>
/// Two font choices as enum values: ChaleOne is 0 and PoesenOne is 1.
/// </summary>
public enum FontType
{
    ChaleOne,
    PoesenOne,
}
