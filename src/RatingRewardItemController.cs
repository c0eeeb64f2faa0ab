/*
 * Displays one granted rating reward. LoadUI spawns its image under itemImageHolder, Show pops the
 * item in with a tween, and FadeAway fades it out and starts the currency fly effect for coin and
 * diamond rewards. LoadUI must run before FadeAway, since ShowEffect reads the stored reward.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RatingRewardItemController : MonoBehaviour
{
    public Transform itemImageHolder;
    public Text txtQuantity;
    public CanvasGroup canvasGroup;
    private RatingReward reward;
    private RectTransform rectTransform;
    private GameObject go;
    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    public void LoadUI(RatingReward reward)
    {
        this.reward = reward;

        if (reward.rewardType == RatingRewardType.Cat)
        {
            // Cat rewards load a prefab named by catType and other types a prefab named after the
            // enum value, so prefab names must match exactly; a missing prefab makes
            // Resources.Load return null and Instantiate throw.
            go = Instantiate(Resources.Load("prefabs/ai/meowUI/" + reward.catType), itemImageHolder) as GameObject;
        }
        else
        {
            go = Instantiate(Resources.Load("prefabs/Visitor/ItemReward/" + reward.rewardType.ToString()), itemImageHolder) as GameObject;
        }
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }

    public void Show()
    {
        transform.DOScale(1f, 0.3f).SetEase(Ease.OutBack);
    }
    /// <summary>
    /// Only Coin and Diamond rewards have a fly effect. Other types just fade.
    /// </summary>
    private void ShowEffect()
    {
        if (reward.rewardType == RatingRewardType.Coin)
        {
            MonoSingleton<SimulationInstanceBehaviour>.Instance.ShowCoinFlyEffect(transform.position, 3, 2f, "top", 10);
        }
        else if (reward.rewardType == RatingRewardType.Diamond)
        {
            MonoSingleton<SimulationInstanceBehaviour>.Instance.ShowDiamondFlyEffect(transform.position, 3, 2f, "top", 10);
        }
    }
    public void FadeAway()
    {
        canvasGroup.DOFade(0f, 0.3f);
        ShowEffect();
    }
}
