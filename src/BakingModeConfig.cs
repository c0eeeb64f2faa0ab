/// <summary>
/// What a baking round asks for: the pieces to collect and the chocolate cats on jelly.
/// </summary>
public class BakingModeConfig
{
    public NormalCollect Normal;
    public CupcakeCollect Cupcake;
    public CookieCollect Cookie;
    public JamJarCollect JamJar;
    public GummyBearCollect GummyBear;
    public ChocolateCatCollect ChocolateCat;

    /// <summary>
    /// Candy ids and the fish come from Normal; the other pieces each have their own goal.
    /// </summary>
    public bool IsInCollectList(int typeId)
    {
        switch (typeId)
        {
            case (int)CandyFields.TYPEID.CUPCAKE:
                return Cupcake != null && Cupcake.CollectNum > 0;
            case (int)CandyFields.TYPEID.COOKIE:
                return Cookie != null && Cookie.CollectNum > 0;
            case (int)CandyFields.TYPEID.JAMJAR:
                return JamJar != null && JamJar.CollectNum > 0;
            case (int)CandyFields.TYPEID.GUMMY:
                return GummyBear != null && GummyBear.SpawnNum > 0;
            default:
                return Normal != null && Normal.CollectID != null && Normal.CollectID.Contains(typeId);
        }
    }
}
