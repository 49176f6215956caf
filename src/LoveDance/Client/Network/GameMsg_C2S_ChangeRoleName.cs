/*
 * Client request carrying a new role name as its only field. The name is written with
 * PutPerfixString and starts as an empty string rather than null.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_ChangeRoleName : GameMsgBase
    {
        public string m_strRoleName = string.Empty;

        public GameMsg_C2S_ChangeRoleName()
            : base((int)GameMsgType.MSG_C2S_ChangeRoleName)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutPerfixString(m_strRoleName);

            return true;
        }
    }
}
