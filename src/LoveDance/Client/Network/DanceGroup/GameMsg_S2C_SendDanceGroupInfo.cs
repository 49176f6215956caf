/*
 * Server message carrying the role's whole group, decoded as MyDanceGroupInfo and then two lists,
 * each led by a 16-bit count: the members, then the pending applications.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// The whole of the role's group: its info, members and pending applications.
    /// </summary>
    public class GameMsg_S2C_SendDanceGroupInfo : GameMsgBase
    {
        public MyDanceGroupInfo m_GroupInfo = new MyDanceGroupInfo();
        public List<DanceGroupMember> m_DanceGroupMemberList = new List<DanceGroupMember>();
        public List<ApplyMemberInfo> m_ApplyMemberList = new List<ApplyMemberInfo>();

        public GameMsg_S2C_SendDanceGroupInfo()
            : base((int)GameMsgType.MSG_S2C_SendMyDanceGroup)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_GroupInfo.doDecode(DataIn);
            // Lists are appended to without clearing; a CreateMsg instance starts them empty, and
            // a count of 0 adds nothing.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                DanceGroupMember member = new DanceGroupMember();
                member.doDecode(DataIn);
                m_DanceGroupMemberList.Add(member);
            }
            // Same variable, fresh count: the application list has its own count, which follows
            // the last member.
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
            return new GameMsg_S2C_SendDanceGroupInfo();
        }
    }
}
