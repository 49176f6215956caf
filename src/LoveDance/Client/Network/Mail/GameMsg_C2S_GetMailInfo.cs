namespace LoveDance.Client.Network.Mail
{
    /// <summary>
    /// Asks for one mail whole (GameMsg_S2C_GetMailInfo); the server counts it read.
    /// </summary>
    public class GameMsg_C2S_GetMailInfo : GameMsgBase
    {
        public long m_nMailID = 0;

        public GameMsg_C2S_GetMailInfo()
            : base((int)GameMsgType.MSG_C2S_GetMailInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutLong(m_nMailID);
            return true;
        }
    }
}
