/*
 * Server page of the group list, decoded as a 32-bit total followed by a 16-bit count of
 * DanceGroupInfo entries from the Logic namespace.
 */
using System.Collections.Generic;
using LoveDance.Client.Logic.DanceGroup;

namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// A page of the hall's group list; m_nTotalCount is the number of groups there are.
    /// </summary>
    public class GameMsg_S2C_SendDanceGroupInfoList : GameMsgBase
    {
        public uint m_nTotalCount = 0;
        public List<DanceGroupInfo> m_DanceGroupInfoList = new List<DanceGroupInfo>();

        public GameMsg_S2C_SendDanceGroupInfoList()
            : base((int)GameMsgType.MSG_S2C_SendDanceGroupInfoList)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The total is read separately from the count, so it can exceed the number of entries
            // in this message.
            m_nTotalCount = DataIn.GetUInt();
            ushort count = DataIn.GetUShort();
            // Entries are appended; a fresh instance from CreateMsg starts with an empty list.
            for (int i = 0; i < count; i++)
            {
                DanceGroupInfo item = new DanceGroupInfo();
                item.doDecode(DataIn);
                m_DanceGroupInfoList.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendDanceGroupInfoList();
        }
    }
}
