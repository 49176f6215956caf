using System.Text;
using UnityEngine;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Pet;

/// <summary>
/// The exchange tab of the pet mall: the pets offered on the page the server last sent (type and
/// quality) and how many there are in all; it is redrawn when a page arrives.
/// </summary>
public class PetMallUI_Exchange : NetMonoBehaviour
{
	[SerializeField]
	private UILabel m_txtCount;

	[SerializeField]
	private UILabel m_txtPets;

	void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PetGetExchangeListRes, OnGetExchangeList);
	}

	public void InitExchange()
	{
		m_txtCount.text = PetMallData.PetCount.ToString();
		StringBuilder pets = new StringBuilder();
		foreach (PetExchangeInfo info in PetMallData.PetExchangeInfos)
		{
			pets.AppendLine(info.m_nPetType + " " + PetMgr.GetPetQualityName(info.m_nPetQlt));
		}
		m_txtPets.text = pets.ToString();
	}

	public void ResetExchange()
	{
		m_txtCount.text = string.Empty;
		m_txtPets.text = string.Empty;
	}

	private void OnGetExchangeList(GameMsgBase msg)
	{
		if (gameObject.activeSelf)
		{
			InitExchange();
		}
	}
}
