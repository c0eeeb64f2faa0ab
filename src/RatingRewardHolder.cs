/*
 * Shows one RatingReward in a slot: the quantity label only for amounts above 1, and a single icon
 * chosen among rewardItemHolder's children.
 */
using UnityEngine;
using UnityEngine.UI;

public class RatingRewardHolder : MonoBehaviour
{
    public RatingReward reward;
    [Space]
    [Header("UI")]
    public Transform rewardItemHolder;
    public Text txtQuantity;

    public void UpdateUI()
    {
        if (reward.quantity > 1)
        {
            txtQuantity.gameObject.SetActive(true);
            txtQuantity.text = reward.quantity.ToString();
        }
        else
        {
            txtQuantity.gameObject.SetActive(false);
        }

        for (int i = 0; i < rewardItemHolder.childCount; i++)
        {
            rewardItemHolder.GetChild(i).gameObject.SetActive(false);
        }
        // The enum value is used as the child index, so the children must be ordered like
        // RatingRewardType.
        rewardItemHolder.GetChild((int)reward.rewardType).gameObject.SetActive(true);
    }
}
