/// <summary>
/// Five events with explicit values 0 to 4, None being 0 and the default.
/// </summary>
public enum SpecialMission {
	None = 0,
	Xmas = 1,
	Valentine = 2,
	StPatric = 3,
	Easter = 4
}
