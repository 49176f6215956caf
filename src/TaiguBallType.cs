/// <summary>
/// Taigu drum notes: Red is hit on the drum face, Blue on the rim; Empty is a rest slot.
/// </summary>
public enum TaiguBallType
{
	Empty = 0,
	Red = 1,
	Blue = 2,
}
