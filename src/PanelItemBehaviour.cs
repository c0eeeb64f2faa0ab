using UnityEngine;

/// <summary>
/// The player's item panel: the cats kept out of the gardens (PlayerData.catsInPanel). The notice on
/// its button shows while it holds items the player has not seen yet.
/// </summary>
public class PanelItemBehaviour : Panel
{
    public static PanelItemBehaviour Instance;
    public GameObject notice;
    int mNewItems;

    void Awake()
    {
        Instance = this;
    }

    public override void Show()
    {
        base.Show();
        mNewItems = 0;
        updateNotice();
    }

    public void returnCatToPanel(string catName, bool isNew, bool isSave)
    {
        PlayerData.Current.catsInPanel.Add(catName);
        if (isNew)
        {
            mNewItems++;
        }
        if (isSave)
        {
            PlayerData.Save();
        }
    }

    public void updateNotice()
    {
        notice.SetActive(mNewItems > 0);
    }
}
