using LoveDance.Client.Logic.Quest;

namespace LoveDance.Client.Logic.Ress
{
    /// <summary>
    /// Reads the quest table sent whole (GameMsg_S2C_SendQuestStaticBinData) into QuestData.
    /// </summary>
    public class CQuestDataLoader
    {
        public void LoadDataFromBuffer(byte[] bytes)
        {
            QuestData.LoadQuestDocs(bytes);
        }
    }
}
