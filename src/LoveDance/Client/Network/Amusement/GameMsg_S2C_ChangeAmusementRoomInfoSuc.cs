/*
 * Decodes the server's confirmation of changed room info: the new name, the new password and a
 * password flag, read in that order.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Amusement
{
    /// <summary>
    /// The amusement room's new name and password.
    /// </summary>
    public class GameMsg_S2C_ChangeAmusementRoomInfoSuc : GameMsgBase
    {
        public string m_NewName = string.Empty;
        public string m_NewPwd = string.Empty;
        public bool m_HasPwd = false;

        public GameMsg_S2C_ChangeAmusementRoomInfoSuc()
            : base((int)GameMsgType.MSG_S2C_ChangeAmusementRoomInfoSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_NewName = DataIn.GetPerfixString();
            m_NewPwd = DataIn.GetPerfixString();
            // m_HasPwd is read as its own bool after both strings. The code does not derive it
            // from whether m_NewPwd is empty.
            m_HasPwd = DataIn.GetBool();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeAmusementRoomInfoSuc();
        }
    }
}
