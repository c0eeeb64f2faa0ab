/// <summary>
/// Sixteen mission kinds with explicit values 0 to 15, with None as 0 and the default.
/// </summary>
public enum MissionsType {
	None = 0,
	LevelUp = 1,
	Unbox = 2,
	FeedCats = 3,
	UnlockGarden = 4,
	TookPhotos = 5,
	Dress = 6,
	Fishing = 7,
	Toy = 8,
	TapCat = 9,
	EarnCoins = 10,
	Collect = 11,
	Like = 12,
	CollectPiece = 13,
	CreatePiece = 14,
	EarnStars = 15
}
