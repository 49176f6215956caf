using LoveDance.Client.Data.Tips;
using UnityEngine;

/// <summary>
/// The offer to buy another pet place: how many places the role has of the most it can have.
/// </summary>
public class Pet_PetInfoListUnlockGrid : MonoBehaviour
{
	[SerializeField]
	private UILabel m_LabelTips;

	public void InitUnlockGrid()
	{
		m_LabelTips.text = SystemTips.GetTipsContent("Pet_InfoList_UnlockGrid", string.Empty,
			PetData.m_nPetGridCount.ToString(), PetData.m_nPetGridMaxCount.ToString());
	}

	void OnClickCloseBtn()
	{
		gameObject.SetActive(false);
	}
}
