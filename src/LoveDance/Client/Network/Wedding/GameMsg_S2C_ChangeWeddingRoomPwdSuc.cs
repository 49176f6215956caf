/*
 * Decodes the server's confirmation of a wedding room password change. The payload is one
 * GetPerfixString string stored in m_NewPwd, the same encoding GameMsg_C2S_ChangeWeddingRoomPwd
 * uses.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Wedding
{
    /// <summary>
    /// The wedding room's new password.
    /// </summary>
    public class GameMsg_S2C_ChangeWeddingRoomPwdSuc : GameMsgBase
    {
        public string m_NewPwd = string.Empty;

        public GameMsg_S2C_ChangeWeddingRoomPwdSuc()
            : base((int)GameMsgType.MSG_S2C_ChangeWeddingRoomPwdSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_NewPwd = DataIn.GetPerfixString();

            return true;
        }

        /// <summary>
        /// Returns a new instance whose m_NewPwd stays empty until decoded.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeWeddingRoomPwdSuc();
        }
    }
}
