/*
 * Search popup shared by the group-buying, limited-edition and auction panels: InitSearch records
 * which panel opened it, and confirming sends the typed keyword to that panel's RequestSearchItem.
 */
using UnityEngine;
using System;

using LoveDance.Client.Logic.Mall;

public class MallSpecialUI_Search : MonoBehaviour
{
	[SerializeField]
	private MallSpecialUI_GroupBuying m_GroupBuying;
	[SerializeField]
	private MallSpecialUI_LimitedEdition m_LimitedEdition;
    [SerializeField]
	private MallSpecialUI_Auction m_Auction;
	[SerializeField]
	private UIInput m_InputName;

	private MallSpecialSearchType m_SearchType;


	public void InitSearch(MallSpecialSearchType type)
	{
		m_InputName.text	= String.Empty;
		m_SearchType		= type;
	}


	#region UI Event

	void OnClickCloseBtn()
	{
		m_InputName.text	= String.Empty;
		m_SearchType		= MallSpecialSearchType.None;
		gameObject.SetActive(false);
	}

	void OnClickConfirmBtn()
	{
		// Empty text is ignored. The popup stays open after confirming, and closing it resets the
		// search type to None.
		if (!String.IsNullOrEmpty(m_InputName.text))
		{
			if (m_SearchType == MallSpecialSearchType.GroupBuying)
			{
				m_GroupBuying.RequestSearchItem(m_InputName.text);
			}
			else if (m_SearchType == MallSpecialSearchType.LimitedEdition)
			{
				m_LimitedEdition.RequestSearchItem(m_InputName.text);
			}
			else if (m_SearchType == MallSpecialSearchType.Auction)
			{
				m_Auction.RequestSearchItem(m_InputName.text);
			}
		}
	}

	#endregion
}
