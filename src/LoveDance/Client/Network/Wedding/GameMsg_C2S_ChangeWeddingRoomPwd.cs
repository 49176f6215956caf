/*
 * Client request to set the wedding room's password to m_NewPwd, written with PutPerfixString; an
 * empty string is sent as it is.
 */
namespace LoveDance.Client.Network.Wedding
{
    public class GameMsg_C2S_ChangeWeddingRoomPwd : GameMsgBase
    {
        public string m_NewPwd = string.Empty;

        public GameMsg_C2S_ChangeWeddingRoomPwd()
            : base((int)GameMsgType.MSG_C2S_ChangeWeddingRoomPwd)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutPerfixString(m_NewPwd);

            return true;
        }
    }
}
