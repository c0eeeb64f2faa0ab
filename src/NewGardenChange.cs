/*
 * Shows a tap-me chat bubble for the new garden until the player first taps it, and opens the
 * garden dialog on each tap.
 */
using UnityEngine;
using DG.Tweening;
using SmartLocalization;

public class NewGardenChange : MonoBehaviour
{
    public Transform TalkChat;
    public TextMesh TapMeText;
    private void OnEnable()
    {
        TapMeText.text = Singleton<GameText>.Instance.TAP_ME;
    }

    void Start()
    {

        // The flag is stored as the strings "false" and "true". The bubble shows only while it is
        // untapped and gardens[4] is unlocked.
        if (PlayerPrefs.GetString("[NewGarden]IsTap", "false") == "false" && PlayerData.Current.gardens[4].isUnblock)
        {
            TalkChat.gameObject.SetActive(true);
        }

    }

    public void DoChange()
    {
        SoundController.Instance.playButtonSound();
        // UI hides, open the dialog
        MonoSingleton<SimulationInstanceBehaviour>.Instance.hideUI(false, true);
        // Saved before the dialog opens, so the bubble stays hidden in later sessions.
        PlayerPrefs.SetString("[NewGarden]IsTap", "true");
        TalkChat.gameObject.SetActive(false);
        DialogGarden dialog = AppManager.ShowDialog<DialogGarden>("prefabs/simulation/DialogGarden");
        dialog.Show(null, () =>
        {
            //UI shows again after the dialog closes
            MonoSingleton<SimulationInstanceBehaviour>.Instance.showUI(true);
        });
    }
}
