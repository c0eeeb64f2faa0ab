/// <summary>
/// Candy ids: the six colours (GameConsts.DEFAULT_CANDY_1_ID to DEFAULT_CANDY_6_ID) and the fish.
/// </summary>
public enum CandyType
{
    BLUE = GameConsts.DEFAULT_CANDY_1_ID,
    GREEN = GameConsts.DEFAULT_CANDY_2_ID,
    ORANGE = GameConsts.DEFAULT_CANDY_3_ID,
    RED = GameConsts.DEFAULT_CANDY_4_ID,
    PINK = GameConsts.DEFAULT_CANDY_5_ID,
    YELLOW = GameConsts.DEFAULT_CANDY_6_ID,
    FISH = GameConsts.DEFAULT_CANDY_FISH_ID
}
