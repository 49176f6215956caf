public static class CRainbowMode
{
	/// <summary>
	/// Fingers tracked at once, one per pad.
	/// </summary>
	public const int OperatorFingerMax = 3;
}
