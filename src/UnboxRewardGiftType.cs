/// <summary>
/// Seven gift kinds with explicit values 0 to 6, from POWERUP to TOY.
/// </summary>
public enum UnboxRewardGiftType
{

    POWERUP = 0,
    COIN = 1,
    DIAMOND = 2,
    CAT_FOOD = 3,
    GARDEN_CAT = 4,
    CLOTH = 5,
    TOY =6

}
