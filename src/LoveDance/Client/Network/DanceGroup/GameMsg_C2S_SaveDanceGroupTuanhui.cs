namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// The badge and badge effect the group shows from now on.
    /// </summary>
    public class GameMsg_C2S_SaveDanceGroupTuanhui : GameMsgBase
    {
        public ushort m_nBadgeId = 0;
        public ushort m_nEffectId = 0;

        public GameMsg_C2S_SaveDanceGroupTuanhui()
            : base((int)GameMsgType.MSG_C2S_SaveDanceGroupTuanhui)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nBadgeId);
            DataOut.PutUShort(m_nEffectId);

            return true;
        }
    }
}
