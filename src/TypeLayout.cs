/// <summary>
/// Four layout kinds with explicit values 0 to 3, None being 0 and the default.
/// </summary>
public enum TypeLayout {
	None = 0,
	SingleMission = 1,
	FinishNumbers = 2,
	ItemsCheck = 3
}
