/// <summary>
/// Clip indexes of SoundController.sounds, cast to int for playSound.
/// </summary>
public class SoundFields
{
    public enum IDs
    {
        REWARDCOLLECT = 25,
        POP = 27,
        FIREWORKACTIVE = 75,
        FIREWORKICE = 76,
    }
}
