namespace LoveDance.Client.Data.Pet
{
    /// <summary>
    /// The model of one pet type (PetMgr): its model and bone assets and the material of its
    /// body parts with the texture put on it.
    /// </summary>
    public class PetImageInfo
    {
        public uint m_nPetTypeID = 0;
        public string m_strPetModelName = string.Empty;
        public string m_strPetBoneName = string.Empty;
        public string m_strPetMaterialName = string.Empty;
        public string m_strPetTextureName = string.Empty;
    }
}
