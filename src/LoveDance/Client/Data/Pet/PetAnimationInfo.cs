/*
 * Keeps, for one pet type, the names of the clips it plays as plain strings, each empty until the
 * table fills it. They fall into solo stand, walk and special clips, three numbered standby clips,
 * couple and couple standby clips for each sex, and one dance clip for each mood.
 */
namespace LoveDance.Client.Data.Pet
{
    /// <summary>
    /// The clips one pet type plays (PetMgr). The couple clips hold several clip names separated by
    /// ','.
    /// </summary>
    public class PetAnimationInfo
    {
        public uint m_nPetTypeID = 0;
        public string m_strStandAni = string.Empty;
        public string m_strWalkAni = string.Empty;
        public string m_strSpecialAni = string.Empty;
        public string m_strStandbyAni_01 = string.Empty;
        public string m_strStandbyAni_02 = string.Empty;
        public string m_strStandbyAni_03 = string.Empty;
        public string m_strCoupleBoyAni = string.Empty;
        public string m_strCoupleGirlAni = string.Empty;
        public string m_strCoupleBoyStandbyAni = string.Empty;
        public string m_strCoupleGirlStandbyAni = string.Empty;
        public string m_strDanceNormalAni = string.Empty;
        public string m_strDanceHappyAni = string.Empty;
        public string m_strDanceUpsetAni = string.Empty;
    }
}
