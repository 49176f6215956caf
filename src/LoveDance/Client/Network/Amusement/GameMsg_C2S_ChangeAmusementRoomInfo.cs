/*
 * Sends a new room name and password, in that order, each as a length-prefixed string.
 */
namespace LoveDance.Client.Network.Amusement
{
    public class GameMsg_C2S_ChangeAmusementRoomInfo : GameMsgBase
    {
        public string m_NewName = string.Empty;
        public string m_NewPwd = string.Empty;

        public GameMsg_C2S_ChangeAmusementRoomInfo()
            : base((int)GameMsgType.MSG_C2S_ChangeAmusementRoomInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutPerfixString(m_NewName);
            DataOut.PutPerfixString(m_NewPwd);

            return true;
        }
    }
}
