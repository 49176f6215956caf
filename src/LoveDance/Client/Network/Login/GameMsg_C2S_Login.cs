using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Login
{
    /// <summary>
    /// Opens a session: account name and password hash (own accounts) or the platform's user id and
    /// token (platform logins). Answered by GameMsg_LoginResult, then GameMsg_S2C_RequireCreateRole
    /// or GameMsg_S2C_CreateRoleSuc.
    /// </summary>
    public class GameMsg_C2S_Login : GameMsgBase
    {
        public byte m_PackageType = 0;
        public byte m_nVID = 0;
        public int m_nPID = 0;
        public string m_nPUID = string.Empty;
        public string m_strAccountName = string.Empty;
        public string m_arPwd = string.Empty;
        public string m_strToken = string.Empty;
        public string m_phoneNumber = string.Empty;

        public GameMsg_C2S_Login()
            : base((int)GameMsgType.MSG_C2S_Login)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_PackageType);
            DataOut.PutByte(m_nVID);
            DataOut.PutInt(m_nPID);
            DataOut.PutPerfixString(m_nPUID);
            DataOut.PutPerfixString(m_strAccountName);
            DataOut.PutPerfixString(m_arPwd);
            DataOut.PutPerfixString(m_strToken);
            DataOut.PutPerfixString(m_phoneNumber);

            return true;
        }
    }
}
