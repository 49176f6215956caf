public static class CRhythmBallType
{
	/// <summary>
	/// True for the slots that are a ball (Click to Batter).
	/// </summary>
	public static bool IsValid(RhythmBallType ballType)
	{
		return ballType >= RhythmBallType.Click && ballType <= RhythmBallType.Batter;
	}
}
