/// <summary>
/// Seven reward kinds with explicit values 0 to 6, Coin through LegendBox.
/// </summary>
public enum RatingRewardType {
	Coin = 0,
	Diamond = 1,
	Food = 2,
	Cat = 3,
	CommonBox = 4,
	RareBox = 5,
	LegendBox = 6
}
