namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// A pet offered on the exchange page.
    /// </summary>
    public class PetExchangeInfo
    {
        public uint m_nPetID = 0;
        public ushort m_nPetType = 0;
        public byte m_nPetQlt = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nPetID = DataIn.GetUInt();
            m_nPetType = DataIn.GetUShort();
            m_nPetQlt = DataIn.GetByte();
        }
    }
}
