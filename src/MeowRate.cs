/// <summary>
/// Three tiers, COMMON, RARE and LEGENDARY, pinned to explicit values 0 to 2.
/// </summary>
public enum MeowRate {
	COMMON = 0,
	RARE = 1,
	LEGENDARY = 2
}
