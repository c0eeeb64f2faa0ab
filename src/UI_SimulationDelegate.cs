using UnityEngine;

/// <summary>
/// The garden HUD's coin and diamond buttons (also wired to the shop's own buy buttons): they open the
/// shop at the coin or diamond packs, or jump there when the shop is already open.
/// </summary>
public class UI_SimulationDelegate : MonoBehaviour
{
    public static UI_SimulationDelegate Instance;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public void OnTouchCoinShopButton()
    {
        OpenShopAt(OpenShopTo.Coin);
    }

    public void OnTouchDiamondShopButton()
    {
        OpenShopAt(OpenShopTo.Diamond);
    }

    private void OpenShopAt(OpenShopTo openShopTo)
    {
        Singleton<SoundController>.Instance.playButtonSound();
        if (ShopManager.Instance != null && ShopManager.Instance.IsShopOpening)
        {
            ShopManager.Instance.MovingToShop(openShopTo);
        }
        else
        {
            MonoSingleton<SimulationInstanceBehaviour>.Instance.OpenShop(openShopTo, null);
        }
    }
}
