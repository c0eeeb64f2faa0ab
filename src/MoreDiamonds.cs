using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop's diamond packs, sold through the app store. ShopManager calls CompleteAction each time the
/// shop opens, and every pack's button then shows the store's localized price.
/// </summary>
public class MoreDiamonds : MonoBehaviour
{
    public static MoreDiamonds Instance;

    public string[] mProductIDs;
    public Text[] mPrices;

    private void Awake()
    {
        Instance = this;
    }

    // The shop enables before its children wake, so on the first opening its call finds no Instance yet.
    private void OnEnable()
    {
        CompleteAction();
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public void CompleteAction()
    {
        for (int i = 0; i < mProductIDs.Length; i++)
        {
            string price;
            if (MonoSingleton<IAPController>.Instance.localizedPriceWithID.TryGetValue(mProductIDs[i], out price))
            {
                mPrices[i].text = price;
            }
        }
    }
}
