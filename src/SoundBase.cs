/// <summary>
/// Clip indexes of SoundController.sounds, cast to int for playSound.
/// </summary>
public class SoundBase
{
    public enum SoundID
    {
        Sfx_gameboard_bentomox = 35,
    }
}
