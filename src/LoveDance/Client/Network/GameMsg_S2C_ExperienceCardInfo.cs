using System.Collections.Generic;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// The trial cards: how many times one was used, the items tried with them, and when the count
    /// resets (seconds since 1970).
    /// </summary>
    public class GameMsg_S2C_ExperienceCardInfo : GameMsgBase
    {
        public int m_nHasUsedTime = 0;
        public List<uint> m_ListUsedItem = new List<uint>();
        public uint m_nResetTime = 0;

        public GameMsg_S2C_ExperienceCardInfo()
            : base((int)GameMsgType.MSG_S2C_ExperienceCardInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nHasUsedTime = DataIn.GetInt();
            m_ListUsedItem.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                m_ListUsedItem.Add(DataIn.GetUInt());
            }
            m_nResetTime = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ExperienceCardInfo();
        }
    }
}
