/// <summary>
/// The audition pads, one per arrow of AuditionBallType.
/// </summary>
public enum AuditionBeatType
{
	Up = 1,
	Down = 2,
	Left = 3,
	Right = 4,
}
