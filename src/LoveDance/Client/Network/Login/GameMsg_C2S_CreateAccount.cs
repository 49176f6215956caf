using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Login
{
    /// <summary>
    /// Creates an own account and opens a session on it. Answered by GameMsg_S2C_CreateAccountRes and,
    /// on success, GameMsg_S2C_RequireCreateRole.
    /// </summary>
    public class GameMsg_C2S_CreateAccount : GameMsgBase
    {
        public byte m_PackageType = 0;
        public byte m_nVID = 0;
        public string m_strAccount = string.Empty;
        public string m_arPwd = string.Empty;

        public GameMsg_C2S_CreateAccount()
            : base((int)GameMsgType.MSG_C2S_CreateAccount)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_PackageType);
            DataOut.PutByte(m_nVID);
            DataOut.PutPerfixString(m_strAccount);
            DataOut.PutPerfixString(m_arPwd);

            return true;
        }
    }
}
