/// <summary>
/// Type ids of the pieces a baking round can ask to collect.
/// </summary>
public class CandyFields
{
    public enum TYPEID
    {
        FISH = GameConsts.DEFAULT_CANDY_FISH_ID,
        CUPCAKE = GameConsts.DEFAULT_CANDY_CUPCAKE_ID,
        JAMJAR = GameConsts.DEFAULT_CANDY_JAMJAR_ID,
        COOKIE = GameConsts.DEFAULT_COOKIE_ID,
        GUMMY = GameConsts.DEFAULT_GUMMY_BEAR_ID
    }
}
