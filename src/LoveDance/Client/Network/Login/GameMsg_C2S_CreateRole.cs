using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Login
{
    /// <summary>
    /// Sent by the role-creation screen for the account of the session. Answered by
    /// GameMsg_S2C_CreateRoleSuc (the new role enters the world) or GameMsg_S2C_CreateRoleFail.
    /// </summary>
    public class GameMsg_C2S_CreateRole : GameMsgBase
    {
        public string m_strRoleName = string.Empty;
        public byte m_nSex = 0;

        public GameMsg_C2S_CreateRole()
            : base((int)GameMsgType.MSG_C2S_CreateRole)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutPerfixString(m_strRoleName);
            DataOut.PutByte(m_nSex);

            return true;
        }
    }
}
