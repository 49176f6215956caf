/// <summary>
/// Two countdown stages: Ready as 0, then Go as 1.
/// </summary>
public enum MatchCountDown
{
	Ready = 0,
	Go = 1,
}
