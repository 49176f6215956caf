/// <summary>
/// Finger events given to a rhythm operator (Down, Release, Drag) and to the panel (Press).
/// </summary>
public enum RhythmOperatorType
{
	Down = 0,
	Release = 1,
	Drag = 2,
	Press = 3,
}
