namespace LoveDance.Client.Data.Pet
{
    /// <summary>
    /// A pet egg (by its item type): its model, the incubator level it needs, how long it hatches
    /// and what hatching and speeding it up cost.
    /// </summary>
    public class PetEggBaseInfo
    {
        public uint m_nEggTypeID = 0;
        public string m_strEggModelName = string.Empty;
        public ushort m_nNeedIncubationLevel = 0;
        public uint m_nHatchTime = 0;
        public byte m_nHatchMoneyType = 0;
        public uint m_nHatchMoneyCount = 0;
        public byte m_nSpeedupMoneyType = 0;
        public uint m_nSpeedupMoneyCount = 0;
    }
}
