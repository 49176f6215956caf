namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// On success (m_nErrorCode 0, else an ePetOpenEggRes) the egg gave a pet of type m_nPetTypeID.
    /// </summary>
    public class GameMsg_S2C_PetOpenEggRes : GameMsgBase
    {
        public byte m_nErrorCode = 0;
        public ushort m_nPetTypeID = 0;
        public string m_strPetDefaultName = string.Empty;

        public GameMsg_S2C_PetOpenEggRes()
            : base((int)GameMsgType.MSG_S2C_Pet_OpenEggRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetByte();
            m_nPetTypeID = DataIn.GetUShort();
            m_strPetDefaultName = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PetOpenEggRes();
        }
    }
}
