using UnityEngine;

/// <summary>
/// The shop's sale section. Each new day ShopManager calls Init, which picks one of the sales to show;
/// the pick is saved so the same sale shows for the rest of that day.
/// </summary>
public class SaleOFFShop : MonoBehaviour
{
    private const string SALE_KEY = "[SaleOFFShop]Sale";

    public static SaleOFFShop Instance;

    public GameObject[] mSales;

    private void Awake()
    {
        Instance = this;
    }

    private void OnEnable()
    {
        ShowSale();
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public void Init()
    {
        PlayerPrefs.SetInt(SALE_KEY, Random.Range(0, mSales.Length));
        ShowSale();
    }

    private void ShowSale()
    {
        int sale = PlayerPrefs.GetInt(SALE_KEY, 0);
        for (int i = 0; i < mSales.Length; i++)
        {
            mSales[i].SetActive(i == sale);
        }
    }
}
