/// <summary>
/// Values follow declaration order, so None is 0 and SaleOff 12; reordering members shifts them.
/// </summary>
public enum OpenShopTo {
	None,
	Coin,
	Diamond,
	Cats,
	Gift,
	Offer,
	Toy,
	Match3Angle,
	Match3Coin,
	Match3Diamonds,
	Match3CatPaw,
	Match3CatGallob,
	SaleOff
}
