/// <summary>
/// Lists twenty-seven animation entries with explicit values 0 through 26, several as numbered
/// variants such as Run1_1 through Run1_4.
/// </summary>
public enum MeowAnimation {
	Dare1 = 0,
	Dance1_1 = 1,
	Dance1_2 = 2,
	Eating1_1 = 3,
	Eating1_2 = 4,
	Exhaust1_1 = 5,
	Exhaust1_2 = 6,
	FaceWash1 = 7,
	FaceWash2 = 8,
	Ignore1 = 9,
	Jump1 = 10,
	LayUp1 = 11,
	Look1 = 12,
	Run1_1 = 13,
	Run1_2 = 14,
	Run1_3 = 15,
	Run1_4 = 16,
	Sit1_1 = 17,
	Sleep1 = 18,
	Sleep2 = 19,
	Stand1_1 = 20,
	Starving1_1 = 21,
	Starving1_2 = 22,
	Talk1_1 = 23,
	Talk1_2 = 24,
	Touch1 = 25,
	Walk1 = 26
}
