/// <summary>
/// Five states with explicit values 0 to 4, from High to Dirty.
/// </summary>
public enum MeowStatus {
	High = 0,
	Low = 1,
	Sleep = 2,
	BegForFood = 3,
	Dirty = 4
}
