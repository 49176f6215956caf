/*
 * Decodes a notice that several roles of one room type left at once, with the host's new place and
 * state and the room password. Reads follow wire order: the role room type, a ushort-counted list
 * of positions, three host bytes, then the password string. Each read moves the buffer on, so the
 * order cannot change.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// Several roles of one room type left the room; a host type other than RoleRoomType.None names
    /// the new host's place.
    /// </summary>
    public class GameMsg_S2C_QuitMany : GameMsgBase
    {
        public byte m_nRoleRoomType = 0;
        /// <summary>
        /// Positions of the roles that left, all sharing m_nRoleRoomType.
        /// </summary>
        public List<byte> m_lstRoleRoomPos = new List<byte>();
        public byte m_nHostRoomType = 0;
        public byte m_nHostRoomPos = 0;
        public byte m_nHostRoomState = 0;
        public string m_strRoomPwd = string.Empty;

        public GameMsg_S2C_QuitMany()
            : base((int)GameMsgType.MSG_S2C_QuitMany)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleRoomType = DataIn.GetByte();
            // Cleared first so a reused instance keeps no positions from an earlier decode.
            m_lstRoleRoomPos.Clear();
            // A ushort count caps the list at 65535 entries; a count of 2 followed by bytes 3 and
            // 5 gives [3, 5], and 0 goes straight on to the host fields.
            ushort lstRoleRoomPosCount = DataIn.GetUShort();
            for (int i = 0; i < lstRoleRoomPosCount; i++)
            {
                m_lstRoleRoomPos.Add(DataIn.GetByte());
            }
            m_nHostRoomType = DataIn.GetByte();
            m_nHostRoomPos = DataIn.GetByte();
            m_nHostRoomState = DataIn.GetByte();
            m_strRoomPwd = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitMany();
        }
    }
}
