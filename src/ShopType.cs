/// <summary>
/// Four kinds 0 to 3; Neck and Wings carry other values than in ShopItemType, so casts between them
/// don't match.
/// </summary>
public enum ShopType {
	Head = 0,
	Face = 1,
	Neck = 2,
	Wings = 3
}
