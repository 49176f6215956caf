namespace LoveDance.Client.Network.AntiAddictionTip
{
    /// <summary>
    /// Whether the player is an adult (1) or not (0), as the platform reported it.
    /// </summary>
    public class GameMsg_C2S_SynAdult : GameMsgBase
    {
        public byte m_nAdult = 0;

        public GameMsg_C2S_SynAdult()
            : base((int)GameMsgType.MSG_C2S_SynAdult)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nAdult);

            return true;
        }
    }
}
