/*
 * Shows a free reward described by a key/value dictionary and grants it when the dialog is closed.
 * Setup reads INFO, REWARD_TYPE, DESC, CATNAME and QUANTITY into fields and shows the matching
 * icon or cat. SaveReward later reads those same fields to add the reward to the player's data and
 * save it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DialogFreeCatBehaviour : Dialog
{
	enum FreeStuffType
	{
		CAT,
		DIAMOND,
		COIN,
		FISH
	}
	
	public Transform meowHolder;
	public GameObject coin;
	public GameObject diamond;
	public GameObject fish;
	public Text txtInfo;
	public Text txtDesc;
	string info;
	FreeStuffType type;
	string desc;
	int quantity;
	string catname;
	public void Setup(Dictionary<string, string> dict)
	{
		if (dict == null)
		{
			return;
		}
		dict.TryGetValue("INFO", out info);

		string stuffType = string.Empty;
		// An unrecognised or missing REWARD_TYPE leaves type unchanged, which is CAT on a fresh
		// instance.
		dict.TryGetValue("REWARD_TYPE", out stuffType);
		if (stuffType == "CAT")
		{
			type = FreeStuffType.CAT;
		}
		else if (stuffType == "DIAMOND")
		{
			type = FreeStuffType.DIAMOND;
		}
		else if (stuffType == "COIN")
		{
			type = FreeStuffType.COIN;
		}
		else if (stuffType == "FISH")
		{
			type = FreeStuffType.FISH;
		}

		dict.TryGetValue("DESC", out desc);
		dict.TryGetValue("CATNAME", out catname);

		string quantityText = null;
		if (dict.TryGetValue("QUANTITY", out quantityText) && quantityText != null)
		{
			// int.Parse throws on text that is not a whole number. A missing QUANTITY leaves
			// quantity unchanged, which is zero on a fresh instance, so a coin, diamond or fish
			// reward then adds nothing.
			quantity = int.Parse(quantityText.ToString());
		}
	
		if (!string.IsNullOrEmpty(info))
		{
			txtInfo.text = info;
		}
		txtDesc.text = desc;
		switch (type)
		{
			case FreeStuffType.CAT:
				if (!string.IsNullOrEmpty(catname))
				{
					// The cat prefab is loaded by name from Resources under prefabs/ai/meowUI and
					// placed at the holder's origin at 70% scale.
					GameObject meow = Instantiate<GameObject>(Resources.Load("prefabs/ai/meowUI/"+catname) as GameObject);
					meow.transform.SetParent(meowHolder);
					meow.transform.localScale = Vector3.one * 0.7f;
					meow.transform.localPosition = Vector3.zero;

				}
				break;
			case FreeStuffType.DIAMOND:
				diamond.SetActive(true);
				break;
			case FreeStuffType.COIN:
				coin.SetActive(true);
				break;
			case FreeStuffType.FISH:
				fish.SetActive(true);
				break;
		}
	}
	/// <summary>
	/// Converts each value to its string form, keeping nulls, and hands the result to the string
	/// overload. A null dictionary arrives there as null, and nothing is set up.
	/// </summary>
	public void Setup(Dictionary<string, System.Object> dict)
    {
        Dictionary<string, string> values = null;
        if (dict != null)
        {
            values = new Dictionary<string, string>();
            foreach (KeyValuePair<string, System.Object> pair in dict)
            {
                values[pair.Key] = pair.Value != null ? pair.Value.ToString() : null;
            }
        }
        Setup(values);
    }
	public override void OnTouchCloseButton()
	{
		this.hideWithAction(() =>
			{
				this.destroy();
				if (mEndAction != null)
				{
					AppManager.SafeCall(mEndAction);
				}
			});
		// The reward is saved right away, before the hide animation finishes and its action runs.
		SaveReward();
		Singleton<SoundController>.Instance.playButtonSound ();
	}
	void SaveReward()
	{
		if (type == FreeStuffType.CAT)
		{
			if (!string.IsNullOrEmpty(catname))
			{
				PanelItemBehaviour.Instance.returnCatToPanel(catname,true,true);
				PanelItemBehaviour.Instance.updateNotice();
				Singleton<AchievementController>.Instance.SetCollectMeowEvent();
				MonoSingleton<SimulationInstanceBehaviour>.Instance.ReloadCatbook();
			}
		}
		else if (type == FreeStuffType.COIN)
		{
			PlayerData.Current.coin += quantity;
			MonoSingleton<SimulationInstanceBehaviour>.Instance.UpdateCoinAndDiamond();

			MonoSingleton<SimulationInstanceBehaviour>.Instance.ShowCoinFlyEffect(Vector3.zero, 5, 1f, "top", 10);
		}
		else if (type == FreeStuffType.DIAMOND)
		{
			PlayerData.Current.diamond += quantity;
			MonoSingleton<SimulationInstanceBehaviour>.Instance.UpdateCoinAndDiamond();
			MonoSingleton<SimulationInstanceBehaviour>.Instance.ShowDiamondFlyEffect(Vector3.zero, 5, 1f, "top", 10);
		}
		else if (type == FreeStuffType.FISH)
		{
			PlayerData.Current.fish += quantity;
			MonoSingleton<SimulationInstanceBehaviour>.Instance.foodBowl.UpdateFoodNumber(PlayerData.Current.fish);
			MonoSingleton<SimulationInstanceBehaviour>.Instance.ShowFishFlyEffect(Vector3.zero, 5, 1f, "top", 10);
		}
		// Runs for every type, including a cat reward with no name that granted nothing.
		PlayerData.Save();
	}
}
