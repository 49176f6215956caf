/// <summary>
/// Slots of a rhythm-mode round: Empty is a rest, End closes a held note, Begin is no ball yet.
/// The ball kinds run from Click to Batter (sounds are indexed by value - 1; panel clipping is for
/// Double and after).
/// </summary>
public enum RhythmBallType
{
	Begin = -1,
	Empty = 0,
	Click = 1,
	LongPress = 2,
	Double = 3,
	DoubleLongPress = 4,
	BevelTR = 5,
	BevelBL = 6,
	SlideByArc = 7,
	Batter = 8,
	End = 9,
}
