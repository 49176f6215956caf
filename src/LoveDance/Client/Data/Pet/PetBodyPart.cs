namespace LoveDance.Client.Data.Pet
{
    /// <summary>
    /// A body part of a pet type at a quality: its slot (a PetCloth_Type) and model name.
    /// </summary>
    public class PetBodyPart
    {
        public int m_nBodyPartID = 0;
        public string m_strBodyPartModelName = string.Empty;
    }
}
