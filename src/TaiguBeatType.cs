/// <summary>
/// The taigu pads: the face (Red) and the rim (Blue), matching TaiguBallType.
/// </summary>
public enum TaiguBeatType
{
	Red = 1,
	Blue = 2,
}
