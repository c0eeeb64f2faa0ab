/// <summary>
/// Three rarity levels numbered 7 to 9, so the default value 0 matches no member.
/// </summary>
public enum UnboxRewardGiftRare
{

    COMMON = 7,
    RARE = 8,
    LEGEND = 9,

}
