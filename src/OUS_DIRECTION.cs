/// <summary>
/// The eight slide directions of osu mode, clockwise from up (an arrow sprite pointing right is
/// turned by 90 - value * 45 degrees).
/// </summary>
public enum OUS_DIRECTION
{
	eOUS_DIRECTION_UP = 0,
	eOUS_DIRECTION_RIGHTUP = 1,
	eOUS_DIRECTION_RIGHT = 2,
	eOUS_DIRECTION_RIGHTDOWN = 3,
	eOUS_DIRECTION_DOWN = 4,
	eOUS_DIRECTION_LEFTDOWN = 5,
	eOUS_DIRECTION_LEFT = 6,
	eOUS_DIRECTION_LEFTUP = 7,
}
