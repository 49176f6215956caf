/// <summary>
/// Rhythm-mode judging constants, in track units (the check windows) and degrees (directions).
/// </summary>
public static class CRhythmMode
{
	public const float CheckAreaLeft = 65f;
	public const float CheckAreaRight = 65f;
	public const float MissAreaRight = 40f;
	/// <summary>
	/// Track width of a ball part at local scale 1.
	/// </summary>
	public const float BallShowScale = 100f;
	public const float DownDirection_OffsetRadian = 45f;
	public const float SlantDirection_OffsetRadian = 30f;
}
