/// <summary>
/// Rainbow-mode balls: a chord ball is the OR of its colours (RY = Red | Yellow), matching
/// RainbowBeatType; Empty is a rest slot of a round.
/// </summary>
public enum RainbowBallType
{
	None = -1,
	Empty = 0,
	Red = 1,
	Yellow = 2,
	RY = 3,
	Blue = 4,
	RB = 5,
	YB = 6,
	RYB = 7,
	AllBallMax = 8,
	Max = 9,
}
