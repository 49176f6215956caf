namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// m_nTye is the DanceGroupTuanhuiType of m_nUnlockId (a badge or an effect).
    /// </summary>
    public class GameMsg_C2S_UnlockDanceGroupTuanhui : GameMsgBase
    {
        public ushort m_nTye = 0;
        public ushort m_nUnlockId = 0;

        public GameMsg_C2S_UnlockDanceGroupTuanhui()
            : base((int)GameMsgType.MSG_C2S_UnlockDanceGroupTuanhui)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nTye);
            DataOut.PutUShort(m_nUnlockId);

            return true;
        }
    }
}
