/// <summary>
/// Struct pairing an ItemLiveOpsRewardType with an integer value and a string item id.
/// </summary>
public struct RewardLiveOpsItem
{
    public ItemLiveOpsRewardType itemRewardType;
    public int value;
    public string IdItem;

}
