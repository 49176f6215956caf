namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// m_nPetEggType is the egg item the guide gives; 0 gives none.
    /// </summary>
    public class GameMsg_S2C_PetGuideResponse : GameMsgBase
    {
        public uint m_nPetEggType = 0;

        public GameMsg_S2C_PetGuideResponse()
            : base((int)GameMsgType.MSG_S2C_PetGuideResponse)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nPetEggType = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PetGuideResponse();
        }
    }
}
