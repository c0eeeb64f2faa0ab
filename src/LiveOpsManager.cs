using LiveOps;
using UnityEngine;

/// <summary>
/// Reads the monetize event (collect candies to reach gift targets) from the live-ops config: whether it
/// runs, its targets and the art it downloaded.
/// </summary>
public class LiveOpsManager : Singleton<LiveOpsManager>
{
    public const string MONETIZE_EVENT = "MonetizeEvent";

    /// <summary>
    /// The event is ready once the config holds its targets and its dialog art has arrived.
    /// </summary>
    public bool IsMonetizeEventReady()
    {
        return LiveOpsStore.GetValue(MONETIZE_EVENT + ".Targets") != null && GetImageDialogProcess() != null;
    }

    public Sprite GetImageDialogProcess()
    {
        return LiveOpsStore.GetImage(MONETIZE_EVENT + ".ImageDialogProcess");
    }

    public Sprite GetProcessBarMaskMonetize()
    {
        return LiveOpsStore.GetImage(MONETIZE_EVENT + ".ProcessBarMask");
    }

    public Sprite GetProcessBarMonetize()
    {
        return LiveOpsStore.GetImage(MONETIZE_EVENT + ".ProcessBar");
    }

    public Sprite GetGiftTargetMonetize()
    {
        return LiveOpsStore.GetImage(MONETIZE_EVENT + ".GiftTarget");
    }

    public Sprite GetFirstGiftMonetize()
    {
        return LiveOpsStore.GetImage(MONETIZE_EVENT + ".FirstGift");
    }

    public Sprite GetSecondGiftMonetize()
    {
        return LiveOpsStore.GetImage(MONETIZE_EVENT + ".SecondGift");
    }

    public Sprite GetThirdGiftMonetize()
    {
        return LiveOpsStore.GetImage(MONETIZE_EVENT + ".ThirdGift");
    }

    /// <summary>
    /// The gift targets in rising order, from the config's comma list ("50,100,200").
    /// </summary>
    public int[] GetAllTargetValue()
    {
        string[] values = LiveOpsStore.GetValue(MONETIZE_EVENT + ".Targets").Split(',');
        int[] targets = new int[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            targets[i] = int.Parse(values[i]);
        }
        return targets;
    }

    /// <summary>
    /// The event's full target: its last gift target.
    /// </summary>
    public int GetTargetValue()
    {
        int[] targets = GetAllTargetValue();
        return targets[targets.Length - 1];
    }
}
