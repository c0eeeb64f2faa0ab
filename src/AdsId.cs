/// <summary>
/// Where a rewarded ad is watched. moreTurns is the match-3 more-turns reward, which has its own
/// cap per launch.
/// </summary>
public enum AdsId
{
    moreTurns
}
