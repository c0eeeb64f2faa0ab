/// <summary>
/// Five item kinds numbered from 1, so the default value 0 matches no member.
/// </summary>
public enum ShopItemType {
	Head = 1,
	Face = 2,
	Wings = 3,
	Neck = 4,
	Featured = 5
}
