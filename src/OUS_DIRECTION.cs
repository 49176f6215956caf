/// <summary>
/// The eight slide directions of osu mode, counter-clockwise from right.
/// </summary>
public enum OUS_DIRECTION
{
	eOUS_DIRECTION_RIGHT = 0,
	eOUS_DIRECTION_RIGHTUP = 1,
	eOUS_DIRECTION_UP = 2,
	eOUS_DIRECTION_LEFTUP = 3,
	eOUS_DIRECTION_LEFT = 4,
	eOUS_DIRECTION_LEFTDOWN = 5,
	eOUS_DIRECTION_DOWN = 6,
	eOUS_DIRECTION_RIGHTDOWN = 7,
}
