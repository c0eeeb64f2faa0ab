/// <summary>
/// Kind of a live-ops reward item (RewardLiveOpsItem.itemRewardType); no kind is named by the code.
/// </summary>
public enum ItemLiveOpsRewardType
{
}
