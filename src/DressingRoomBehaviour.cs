using UnityEngine;

/// <summary>
/// The dressing room's panel, where cats are dressed. It is gone (Disappear) until shown.
/// </summary>
public class DressingRoomBehaviour : Singleton<DressingRoomBehaviour>
{
    public enum DressingRoomState
    {
        Appear,
        Disappear
    }

    public DressingRoomState state = DressingRoomState.Disappear;
    public GameObject panel;

    public void HidePanel()
    {
        panel.SetActive(false);
        state = DressingRoomState.Disappear;
    }
}
