namespace LoveDance.Client.Network
{
    /// <summary>
    /// The cloth whose effect is levelled up, by its column and slot in the bag.
    /// </summary>
    public class GameMsg_C2S_LevelUpEffect : GameMsgBase
    {
        public ushort m_nColumn = 0;
        public ushort m_nSlot = 0;

        public GameMsg_C2S_LevelUpEffect()
            : base((int)GameMsgType.MSG_C2S_LevelUpEffect)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nColumn);
            DataOut.PutUShort(m_nSlot);

            return true;
        }
    }
}
