using UnityEngine;

public class ClothShopItem
{
	public string mID;
	public string mName;	
	public ShopItemRare mRate;
	public string mType;
	public int mIndex;
	public string mCurrency;
	public int mCost;
	public Vector3 mOffset;
	public string mWingType;
	public int mUnlockLevel;
	public FeaturedType mFeaturedType;

	public bool isFeaturedItem;
	public bool Featured;
	public Available available;
	/// <summary>
	/// Owned means a count above zero for mID under mType. A new player has a key of cloths for each shop type.
	/// </summary>
	public bool IsOwned
	{
		get 
		{
			return PlayerData.Current.cloths[mType].ContainsKey(mID) && PlayerData.Current.cloths[mType][mID] > 0;
		}
	}
}
