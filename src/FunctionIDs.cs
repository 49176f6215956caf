/// <summary>
/// What the player did in the studio that a quest counts, broadcast as "QuestFunction".
/// </summary>
public enum FunctionIDs : uint
{
    Venue_Photo_GoCouple = 1,
    Venue_Photo_GoGroup,
    Venue_Photo_GoSingle,
}
