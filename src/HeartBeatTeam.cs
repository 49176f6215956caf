/// <summary>
/// The heart-beat teams: team 1 on the left, team 2 on the right.
/// </summary>
public enum HeartBeatTeam
{
	NONE = 0,
	LEFT = 1,
	RIGHT = 2,
	MAX = 3,
}
