using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop's cat section. Each new day ShopManager calls InitMoewSlot, which draws different cats for
/// the slots; the draw is saved so the slots show the same cats for the rest of that day.
/// </summary>
public class CatShop : MonoBehaviour
{
    private const string SLOTS_KEY = "[CatShop]Slots";

    public static CatShop Instance;

    public Image[] mSlots;

    private void Awake()
    {
        Instance = this;
    }

    private void OnEnable()
    {
        ShowSlots();
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public void InitMoewSlot()
    {
        List<int> cats = new List<int>();
        for (int i = 0; i <= GameConsts.MAX_MEOW; i++)
        {
            cats.Add(i);
        }

        string[] picked = new string[mSlots.Length];
        for (int i = 0; i < mSlots.Length; i++)
        {
            int index = Random.Range(0, cats.Count);
            picked[i] = ((MeowSkin)cats[index]).ToString();
            cats.RemoveAt(index);
        }
        PlayerPrefs.SetString(SLOTS_KEY, string.Join(",", picked));
        ShowSlots();
    }

    /// <summary>
    /// A slot shows the sprite of the cat's UI prefab, as DialogOffer does for a CAT item.
    /// </summary>
    private void ShowSlots()
    {
        string saved = PlayerPrefs.GetString(SLOTS_KEY, string.Empty);
        if (saved == string.Empty)
        {
            return;
        }

        string[] cats = saved.Split(',');
        for (int i = 0; i < mSlots.Length && i < cats.Length; i++)
        {
            GameObject cat = Resources.Load(GameConsts.DEFAULT_MEOW_UI_PREFAB_PATH + cats[i]) as GameObject;
            mSlots[i].sprite = cat.GetComponent<Image>().sprite;
        }
    }
}
