/*
 * Holds a pet's summary for a role, filled either from a PetBaseInfo by CopyFrom or from the wire
 * by doDecode.
 */
namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// The pet a role carries, as other players see it.
    /// </summary>
    public class PlayerPet
    {
        public uint m_nPetID = 0;
        public ushort m_nPetType = 0;
        public string m_strPetName = string.Empty;
        public byte m_nPetQlt = 0;
        public byte m_nPetUpgrade = 0;
        public ushort m_nPetEndurance = 0;

        /// <summary>
        /// Returns a new object; the source's type, nickname, quality, upgrade progress and current
        /// endurance map onto the shorter-named fields here.
        /// </summary>
        public static PlayerPet CopyFrom(PetBaseInfo info)
        {
            PlayerPet pet = new PlayerPet();
            pet.m_nPetID = info.m_nPetID;
            pet.m_nPetType = info.m_nPetTypeID;
            pet.m_strPetName = info.m_strPetNickname;
            pet.m_nPetQlt = info.m_nPetQuality;
            pet.m_nPetUpgrade = info.m_nPetUpgradeProgress;
            pet.m_nPetEndurance = info.m_nPetCurEndurance;
            return pet;
        }

        public void doDecode(NetReadBuffer DataIn)
        {
            // The order is uint, ushort, length-prefixed string, byte, byte, ushort, and each read
            // takes the next bytes of the buffer.
            m_nPetID = DataIn.GetUInt();
            m_nPetType = DataIn.GetUShort();
            m_strPetName = DataIn.GetPerfixString();
            m_nPetQlt = DataIn.GetByte();
            m_nPetUpgrade = DataIn.GetByte();
            m_nPetEndurance = DataIn.GetUShort();
        }
    }
}
