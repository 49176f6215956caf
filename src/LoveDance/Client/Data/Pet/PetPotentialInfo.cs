namespace LoveDance.Client.Data.Pet
{
    /// <summary>
    /// The caps a pet's potential sets on its quality and upgrade (PetMgr).
    /// </summary>
    public class PetPotentialInfo
    {
        public int m_nPotentialID = 0;
        public byte m_nPetMaxQuality = 0;
        public byte m_nPetMaxUpgrade = 0;
    }
}
