/// <summary>
/// Round modes, compared with GameModel.currentMode.
/// </summary>
public class GameMode
{
    public enum Type
    {
        CLASSIC = GameConsts.DEFAULT_MODE_FEED_TYPE_ID,
        GIFT = GameConsts.DEFAULT_MODE_GIFT_TYPE_ID,
        LOCKET = GameConsts.DEFAULT_MODE_LOCKET_TYPE_ID,
        BAKING = GameConsts.DEFAULT_MODE_BAKING_TYPE_ID
    }
}
