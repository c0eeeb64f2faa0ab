/// <summary>
/// Where the player shared to (GameConsts.shareSocial).
/// </summary>
public enum ShareSocial
{
    Other
}
