namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// The answer to entering the pet room (m_nErrorCode, an ePetEnterIncubationRoomRes): the
    /// incubator's level, whether an egg (m_nEggTypeID) is hatching and its seconds left.
    /// </summary>
    public class GameMsg_S2C_PetEnterIncubationRoomRes : GameMsgBase
    {
        public byte m_nErrorCode = 0;
        public ushort m_nIncubatorLevel = 0;
        public bool m_isIncubating = false;
        public uint m_nEggTypeID = 0;
        public uint m_nLastTime = 0;

        public GameMsg_S2C_PetEnterIncubationRoomRes()
            : base((int)GameMsgType.MSG_S2C_Pet_EnterIncubationRoomRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetByte();
            m_nIncubatorLevel = DataIn.GetUShort();
            m_isIncubating = DataIn.GetBool();
            m_nEggTypeID = DataIn.GetUInt();
            m_nLastTime = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PetEnterIncubationRoomRes();
        }
    }
}
