namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// m_nIndex is the bag index of the egg put into the incubator.
    /// </summary>
    public class GameMsg_C2S_PetStartIncubation : GameMsgBase
    {
        public ushort m_nIndex = 0;

        public GameMsg_C2S_PetStartIncubation()
            : base((int)GameMsgType.MSG_C2S_PetStartIncubation)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nIndex);

            return true;
        }
    }
}
