/*
 * Decodes MSG_S2C_GetInviteeListSuc into InviteeInfo entries prefixed by a ushort count, so one
 * message holds at most 65535 of them.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// Players the server offers to invite into the room.
    /// </summary>
    public class GameMsg_S2C_GetInviteeListSuc : GameMsgBase
    {
        public List<InviteeInfo> m_InviteeInfoList = new List<InviteeInfo>();

        public GameMsg_S2C_GetInviteeListSuc()
            : base((int)GameMsgType.MSG_S2C_GetInviteeListSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Cleared so a second decode replaces the previous list instead of extending it.
            m_InviteeInfoList.Clear();
            ushort length = DataIn.GetUShort();
            for (int n = 0; n < length; n++)
            {
                // A new InviteeInfo per entry reads its own fields in wire order.
                InviteeInfo item = new InviteeInfo();
                item.doDecode(DataIn);
                m_InviteeInfoList.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetInviteeListSuc();
        }
    }
}
