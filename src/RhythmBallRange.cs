/// <summary>
/// Where a beat offset falls: before the judge window, inside it (miss area included), or past it.
/// </summary>
public enum RhythmBallRange
{
	Left = 0,
	Range = 1,
	Right = 2,
}
