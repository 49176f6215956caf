/*
 * Fills four labels for one library pet, or puts "??" in all four when given null.
 */
using UnityEngine;
using LoveDance.Client.Network.Pet;
using LoveDance.Client.Data.StaticData;

public class Pet_LibraryInfo : MonoBehaviour {
	[SerializeField]
	private UILabel m_txtName;

	[SerializeField]
	private UILabel m_txtLevel;

	[SerializeField]
	private UILabel m_txtAtt;

    [SerializeField]
    private UILabel m_txtQuailty;

    #region method

    public void Init(PetBaseInfo petInfo, byte nQulity)
    {
        if (petInfo == null)
        {
            m_txtName.text = "??";
            m_txtLevel.text = "??";
            m_txtAtt.text = "??";
            m_txtQuailty.text = "??";
        }
        else
        {
            m_txtName.text = petInfo.m_strPetOrgName;
            // The level label shows the maximum level for the given quality, not a level stored on
            // the pet.
            m_txtLevel.text = PetData.GetMaxLevelByQulity(nQulity).ToString();
            m_txtAtt.text = PetMgr.GetPetAttributeName(petInfo.m_nPetAttribute);
            m_txtQuailty.text = PetMgr.GetPetQualityName(nQulity);
        }
    }
    #endregion
}
