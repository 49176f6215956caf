/// <summary>
/// Audition arrows; Empty is a rest slot.
/// </summary>
public enum AuditionBallType
{
	Empty = 0,
	Up = 1,
	Down = 2,
	Left = 3,
	Right = 4,
}
