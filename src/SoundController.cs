using UnityEngine;

/// <summary>
/// Plays the game's sound effects through one AudioSource while sound is on in GameSetting.
/// playSound takes an index into sounds (see SoundFields.IDs and SoundBase.SoundID). The clips
/// are set in the scene; an index with no clip set plays nothing.
/// </summary>
public class SoundController : Singleton<SoundController>
{
    public AudioSource audioSource;
    public AudioClip[] sounds = new AudioClip[0];
    public AudioClip buttonSound;
    public AudioClip candyDropSound;

    public void playButtonSound()
    {
        play(buttonSound);
    }

    public void playSound(int index)
    {
        play(index < sounds.Length ? sounds[index] : null);
    }

    public void playSoundCandyDrop()
    {
        play(candyDropSound);
    }

    private void play(AudioClip clip)
    {
        if (clip == null || !GameSetting.Instance.SoundEnable)
        {
            return;
        }
        if (audioSource == null)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }
        audioSource.PlayOneShot(clip);
    }
}
