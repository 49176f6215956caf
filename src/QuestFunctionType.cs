/// <summary>
/// What the player did in the VIP window that a quest counts, broadcast as "QuestFunction".
/// </summary>
public enum QuestFunctionType : uint
{
    QFT_GET_VIPBONUS = 1,
}
