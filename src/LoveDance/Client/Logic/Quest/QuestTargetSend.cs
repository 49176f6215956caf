using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.Quest
{
    /// <summary>
    /// One target of a quest and how far the player is with it, e.g. 3 of 5 done.
    /// </summary>
    public class QuestTargetSend
    {
        /// <summary>
        /// A Quest_Complete_Type value.
        /// </summary>
        public byte m_ntype = 0;
        /// <summary>
        /// The item or thing the target counts.
        /// </summary>
        public uint m_nItem = 0;
        public uint m_nRequireCount = 0;
        public uint m_nCompleteCount = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_ntype = DataIn.GetByte();
            m_nItem = DataIn.GetUInt();
            m_nRequireCount = DataIn.GetUInt();
            m_nCompleteCount = DataIn.GetUInt();
        }
    }
}
