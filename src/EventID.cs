/// <summary>
/// Events the game posts through EventDispatcher; MisionControl counts them for the missions.
/// </summary>
public enum EventID
{
    None = 0,
    OnTookPhoto,
    OnCollect,
    OnCollectPiece,
    OnCreatePiece,
    OnEarnStars
}
