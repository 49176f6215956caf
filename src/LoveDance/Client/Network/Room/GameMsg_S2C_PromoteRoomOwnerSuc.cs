/*
 * Decodes the result of passing room host. It reads six bytes, the new host's type, position and
 * state and then the old host's same three, followed by the room password string. Its message type
 * is MSG_S2C_PromoteRoomHostSuc.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// The host moved from the old seat to the new one; each seat is its role type, position and state.
    /// </summary>
    public class GameMsg_S2C_PromoteRoomOwnerSuc : GameMsgBase
    {
        public byte m_nNewHostType = 0;
        public byte m_nNewHostPos = 0;
        public byte m_nNewHostState = 0;
        public byte m_nOldHostType = 0;
        public byte m_nOldHostPos = 0;
        public byte m_nOldHostState = 0;
        public string m_strRoomPwd = string.Empty;

        public GameMsg_S2C_PromoteRoomOwnerSuc()
            : base((int)GameMsgType.MSG_S2C_PromoteRoomHostSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nNewHostType = DataIn.GetByte();
            m_nNewHostPos = DataIn.GetByte();
            m_nNewHostState = DataIn.GetByte();
            m_nOldHostType = DataIn.GetByte();
            m_nOldHostPos = DataIn.GetByte();
            m_nOldHostState = DataIn.GetByte();
            // The password comes last, after all six seat bytes, so reordering any field above
            // shifts where this string is read from.
            m_strRoomPwd = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PromoteRoomOwnerSuc();
        }
    }
}
