/// <summary>
/// Four effect kinds, Coin, Diamonds, Xp and Fish, with explicit values 0 to 3.
/// </summary>
public enum TypeEffect {
	Coin = 0,
	Diamonds = 1,
	Xp = 2,
	Fish = 3
}
