namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// Saves the pet guide step the role has reached.
    /// </summary>
    public class GameMsg_C2S_PetGuideRequest : GameMsgBase
    {
        public byte m_nGuideStep = 0;

        public GameMsg_C2S_PetGuideRequest()
            : base((int)GameMsgType.MSG_C2S_PetGuideRequest)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nGuideStep);

            return true;
        }
    }
}
