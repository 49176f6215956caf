using LoveDance.Client.Logic.Lantern;
using UnityEngine;

/// <summary>
/// The crystal trades of the crystal window: the crystals held against the most, and the trade
/// button while the VIP allowance lasts and crystals are not full.
/// </summary>
public class LanternCrystal_TradeList : MonoBehaviour
{
	[SerializeField]
	private UILabel m_LblCrystal = null;
	[SerializeField]
	private UIImageButton m_BtnTrade = null;

	public void InitTypeList()
	{
		m_LblCrystal.text = LanternData.m_CurCrystalCount + "/" + LanternData.m_MaxCrystalCount;
		m_BtnTrade.isEnabled = LanternData.RemainVipTradeCount > 0 && LanternData.m_CurCrystalCount < LanternData.m_MaxCrystalCount;
	}
}
