namespace LoveDance.Client.Network.DanceGroupCeremony
{
    /// <summary>
    /// Saves the rookie's introduction of itself for the ceremony.
    /// </summary>
    public class GameMsg_C2S_SaveCeremonyIntruduction : GameMsgBase
    {
        public string m_strIntruduction = string.Empty;

        public GameMsg_C2S_SaveCeremonyIntruduction()
            : base((int)GameMsgType.MSG_C2S_SaveCeremonyIntruduction)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutPerfixString(m_strIntruduction);

            return true;
        }
    }
}
