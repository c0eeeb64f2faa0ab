/// <summary>
/// The mission popup. It closes (back key or close button) by hiding and destroying itself.
/// </summary>
public class MissionHud : Dialog
{
    public static MissionHud Instance;

    protected override void Awake()
    {
        base.Awake();
        Instance = this;
    }

    public override void OnTouchCloseButton()
    {
        hideWithAction(() =>
        {
            destroy();
        });
    }
}
