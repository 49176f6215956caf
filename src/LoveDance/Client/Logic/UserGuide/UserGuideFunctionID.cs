namespace LoveDance.Client.Logic.UserGuide
{
    /// <summary>
    /// What the player did that the quick quests count, broadcast as "QuestFunction".
    /// </summary>
    public enum UserGuideFunctionID : uint
    {
        QuickQuest_CreateRoom = 1,
    }
}
