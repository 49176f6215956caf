using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Lantern;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Lantern;
using UnityEngine;

/// <summary>
/// The player's lantern bar, shown on a plot's stage list: the plot, crystals, stars and star
/// dust; the star dust button first tells the star dust letter when one waits.
/// </summary>
public class LanternInfomation : MonoBehaviour
{
	[SerializeField]
	private UILabel m_LblPlot = null;
	[SerializeField]
	private UILabel m_LblCrystal = null;
	[SerializeField]
	private UILabel m_LblStar = null;
	[SerializeField]
	private UILabel m_LblStarDust = null;

	public void InitToHide()
	{
		gameObject.SetActive(false);
	}

	public void InitLanternInfo(bool bIsMainPlot)
	{
		gameObject.SetActive(true);
		m_LblPlot.text = SystemTips.GetTipsContent(bIsMainPlot ? "Lantern_MainPlot" : "Lantern_ThemedPlot");
		m_LblStar.text = LanternData.m_StarCount.ToString();
		SetCrystalInfo();
	}

	public void SetCrystalInfo()
	{
		m_LblCrystal.text = LanternData.m_CurCrystalCount + "/" + LanternData.m_MaxCrystalCount;
		m_LblStarDust.text = LanternData.m_StarDustCount.ToString();
	}

	private void OnClickDustBtn()
	{
		if (LanternData.m_StarDustStroy)
		{
			GameMsg_C2S_RequestLanternStory msg = new GameMsg_C2S_RequestLanternStory();
			msg.m_StoryType = (byte)LanternFrom.StarDustLetter;
			msg.m_IsMainStage = LanternData.m_IsChooseMainPlot;
			msg.m_ZoneID = LanternData.m_ChoosedZone;
			NetworkMgr.SendMsg(msg);
		}
		else
		{
			m_LblStarDust.text = LanternData.m_StarDustCount.ToString();
		}
	}

	private void OnClickCrystalBtn()
	{
		UIMgr.ShowUISync(UIFlag.UI_LanternCrystalTrade, null);
	}
}
