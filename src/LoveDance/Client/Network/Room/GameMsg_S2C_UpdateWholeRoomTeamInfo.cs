/*
 * Decodes a room's whole team layout: a dance mode byte first, then a ushort count and that many
 * RoleRoomTeamInfo entries, each decoding itself from the shared buffer in turn.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// The room's dance mode (a RoomDanceMode) and the team of each of its roles.
    /// </summary>
    public class GameMsg_S2C_UpdateWholeRoomTeamInfo : GameMsgBase
    {
        public byte m_RoomDanceMode = 0;
        public List<RoleRoomTeamInfo> m_ListRoleRoomTeamInfo = new List<RoleRoomTeamInfo>();

        public GameMsg_S2C_UpdateWholeRoomTeamInfo()
            : base((int)GameMsgType.MSG_S2C_UpdateWholeRoomTeamInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoomDanceMode = DataIn.GetByte();
            // The list is cleared so a reused message holds only this snapshot; with a count of 3,
            // three new entries are read one after another and added in that order.
            m_ListRoleRoomTeamInfo.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                RoleRoomTeamInfo item = new RoleRoomTeamInfo();
                item.doDecode(DataIn);
                m_ListRoleRoomTeamInfo.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateWholeRoomTeamInfo();
        }
    }
}
