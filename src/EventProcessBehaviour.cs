/*
 * Shows the live-event gift bar. Awake skins it from LiveOpsManager and shows the saved gift
 * count, or hides the object when the event isn't ready. Collect slides the panel up, adds the
 * candies to the player's count capped at the event target, and pulses the candy icon. It then
 * counts the bar and number up before calling the optional end action.
 */
using DG.Tweening;
using DG.Tweening.Core;
using System;
using UnityEngine;
using UnityEngine.UI;

public class EventProcessBehaviour : MonoBehaviour
{
    [Header("Event")]
    [SerializeField]
    private Image BoardImage;

    [SerializeField]
    private Image ProcessMask;

    [SerializeField]
    private Image ProcessValue;

    [SerializeField]
    private Image CandyImage;

    [SerializeField]
    private Text ProcessValueText;

    [SerializeField]
    private Text CandyText;

    [SerializeField]
    private Image[] GiftProcess;

    private int candyNum;

    private Action endAction;

    public void Awake()
	{
		if (Singleton<LiveOpsManager>.Instance.IsMonetizeEventReady())
		{
			BoardImage.sprite = Singleton<LiveOpsManager>.Instance.GetImageDialogProcess();
			ProcessMask.sprite = Singleton<LiveOpsManager>.Instance.GetProcessBarMaskMonetize();
			ProcessValue.sprite = Singleton<LiveOpsManager>.Instance.GetProcessBarMonetize();
			CandyImage.sprite = Singleton<LiveOpsManager>.Instance.GetGiftTargetMonetize();

			int[] giftTargets = Singleton<LiveOpsManager>.Instance.GetAllTargetValue();
			float gapRatio = 0;

			for (int i = 0; i < GiftProcess.Length; ++i)
			{
				if (i < giftTargets.Length)
				{
					GiftProcess[i].gameObject.SetActive(true);
					// Gift markers sit along a bar from x -360 to 360, placed by their target's
					// share of the whole: a target of 50 out of 100 lands at 0. Markers past the
					// end of the target list are hidden, and only the first three get a sprite.
					GiftProcess[i].rectTransform.localPosition = new Vector3((float)giftTargets[i] / (float)Singleton<LiveOpsManager>.Instance.GetTargetValue() * 720f - 360f, GiftProcess[i].rectTransform.localPosition.y, GiftProcess[i].rectTransform.localPosition.z);
					switch (i)
					{
						case 0:
							GiftProcess[i].sprite = Singleton<LiveOpsManager>.Instance.GetFirstGiftMonetize();
							break;

						case 1:
							GiftProcess[i].sprite = Singleton<LiveOpsManager>.Instance.GetSecondGiftMonetize();
							break;

						case 2:
							GiftProcess[i].sprite = Singleton<LiveOpsManager>.Instance.GetThirdGiftMonetize();
							break;
					}
				}
				else
				{
					GiftProcess[i].gameObject.SetActive(false);
				}
			}

			Init();
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	public void Collect(int candyNum, Action endAction = null)
	{
		this.candyNum = candyNum;
		this.endAction = endAction;

		// candyNum and endAction are kept in fields because CandyAppear and GetCandy read them
		// after the tween finishes.
		transform.DOLocalMoveY(40, 1).OnComplete(() => CandyAppear());
	}

    private void Init()
    {
		float previousPercent = 0f;
		int processIndex = 0;

		ProcessValueText.text = PlayerData.Current.numberEventGiftCollected.ToString();
		ProcessValueText.font = Singleton<FontManager>.Instance.GetFont(FontType.PoesenOne);

		// The bar fills to the collected share, clamped to 0..1, over 0.4 seconds.
		ProcessValue.DOFillAmount(Mathf.Clamp((float)PlayerData.Current.numberEventGiftCollected / (float)Singleton<LiveOpsManager>.Instance.GetTargetValue(), 0f, 1f), 0.4f).OnUpdate(() =>
		{
			if (ProcessValue.fillAmount - previousPercent > 0.3f)
			{
				previousPercent = ProcessValue.fillAmount;
				++processIndex;
			}
		});
	}

    private void CandyAppear()
	{
		CandyText.text = "+" + candyNum.ToString();

		// The stored count is capped at the event target, so gained in GetCandy can be less than
		// candyNum.
		PlayerData.Current.numberEventGiftCollected = Mathf.Clamp(PlayerData.Current.numberEventGiftCollected + candyNum, 0, Singleton<LiveOpsManager>.Instance.GetTargetValue());

		CandyImage.transform.DOScale(new Vector3(1.2f, 1.2f), 0.5f).OnComplete(() => CandyImage.transform.DOScale(new Vector3(1, 1), 0.1f).OnComplete(() => GetCandy()));
	}

	private void GetCandy()
	{
		// The count starts from the number currently on screen. It shows currentValue plus the
		// gained amount scaled by the fill's progress from where it starts to fillTarget, and the
		// exact total is written when the tween completes.
		int currentValue = int.Parse(ProcessValueText.text);
		// Example: text showing 95, target 100, candyNum 10: the stored count is now 100 and
		// gained is 5.
		int gained = PlayerData.Current.numberEventGiftCollected - currentValue;
		float fillTarget = Mathf.Clamp((float)PlayerData.Current.numberEventGiftCollected / (float)Singleton<LiveOpsManager>.Instance.GetTargetValue(), 0f, 1f);

		float startFill = ProcessValue.fillAmount;
		ProcessValue.DOFillAmount(fillTarget, 0.5f).OnUpdate(() => ProcessValueText.text = (currentValue + (int)(gained * ((ProcessValue.fillAmount - startFill) / (fillTarget - startFill)))).ToString()).OnComplete(() =>
		{
			ProcessValueText.text = PlayerData.Current.numberEventGiftCollected.ToString();

			// endAction runs only after the final count is on screen.
			if (endAction != null)
			{
				endAction();
			}
		});
	}
}
