/// <summary>
/// The judgement of a beat or a round; the values are sent to the server as bytes (Miss is 1) and
/// rank effects are indexed by value - 1.
/// </summary>
public enum BeatResultRank
{
	None = 0,
	Miss = 1,
	Bad = 2,
	Good = 3,
	Cool = 4,
	Perfect = 5,
	MAX = 6,
}
