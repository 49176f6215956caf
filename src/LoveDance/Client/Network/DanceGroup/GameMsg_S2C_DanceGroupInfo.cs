/*
 * Server reply with the player's full group state, decoded in a fixed order: the click place, the
 * MyDanceGroupInfo, a counted member list, then a counted application list. Each list is preceded
 * by a 16-bit count, so it holds at most 65535 entries.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// The player's dance group; m_ClickPlace echoes where the request came from (1: the personal
    /// board, else a ClickPositionType), then the group, its members and its pending applications.
    /// </summary>
    public class GameMsg_S2C_DanceGroupInfo : GameMsgBase
    {
        public int m_ClickPlace = 0;
        public MyDanceGroupInfo m_GroupInfo = new MyDanceGroupInfo();
        public List<DanceGroupMember> m_DanceGroupMemberList = new List<DanceGroupMember>();
        public List<ApplyMemberInfo> m_ApplyMemberList = new List<ApplyMemberInfo>();

        public GameMsg_S2C_DanceGroupInfo()
            : base((int)GameMsgType.MSG_S2C_DanceGroupInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ClickPlace = DataIn.GetInt();
            m_GroupInfo.doDecode(DataIn);
            // Entries are appended without clearing; CreateMsg gives a new instance whose lists
            // start empty.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                DanceGroupMember member = new DanceGroupMember();
                member.doDecode(DataIn);
                m_DanceGroupMemberList.Add(member);
            }
            // The count variable is reused for the second list, so it must be read again here
            // before the applications.
            count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                ApplyMemberInfo apply = new ApplyMemberInfo();
                apply.doDecode(DataIn);
                m_ApplyMemberList.Add(apply);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupInfo();
        }
    }
}
