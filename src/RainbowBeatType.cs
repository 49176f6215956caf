/// <summary>
/// The rainbow pads; keys pressed together are OR-ed into one beat.
/// </summary>
[System.Flags]
public enum RainbowBeatType
{
	None = 0,
	Red = 1,
	Yellow = 2,
	Blue = 4,
	Ignore = 8,
}
