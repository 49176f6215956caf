namespace LoveDance.Client.Network.Medal
{
    /// <summary>
    /// Wears the medal m_nMedalID, which the player owns, in place of the one worn in its kind (answered by
    /// GameMsg_S2C_Medal_Exchange).
    /// </summary>
    public class GameMsg_C2S_Medal_Exchange : GameMsgBase
    {
        public int m_nMedalID = 0;

        public GameMsg_C2S_Medal_Exchange()
            : base((int)GameMsgType.MSG_C2S_Medal_Exchange)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nMedalID);

            return true;
        }
    }
}
