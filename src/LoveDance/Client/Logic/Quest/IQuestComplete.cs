using LoveDance.Client.Data.Quest;
using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.Quest
{
    /// <summary>
    /// A completion condition of a quest's record: its kind, what it counts (an item, a music, a
    /// level...) and how many are needed.
    /// </summary>
    public class IQuestComplete
    {
        public Quest_Complete_Type m_Type = Quest_Complete_Type.Quest_Complete_None;
        public uint m_nParam = 0;
        public uint m_nCount = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_Type = (Quest_Complete_Type)DataIn.GetByte();
            m_nParam = DataIn.GetUInt();
            m_nCount = DataIn.GetUInt();
        }
    }
}
