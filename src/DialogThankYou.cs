/// <summary>
/// The thank-you dialog shown after a purchase (DialogOffer.CloseAfterBuy). Closing it runs the end
/// action AppManager.ShowDialog gave it, which hands control back to the board or the garden.
/// </summary>
public class DialogThankYou : Dialog
{
    public override void OnTouchCloseButton()
    {
        base.OnTouchCloseButton();
        hideWithAction(() =>
        {
            Singleton<SoundController>.Instance.playButtonSound();
            destroy();
            AppManager.SafeCall(mEndAction);
        });
    }
}
