using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Lantern;
using UnityEngine;

/// <summary>
/// The player's place in the lantern ranking: its rank and the farthest zone and stage reached.
/// </summary>
public class LanternBoard : MonoBehaviour
{
	[SerializeField]
	private UILabel m_LblRank = null;
	[SerializeField]
	private UILabel m_LblBest = null;

	public void InitLanternBoard()
	{
		m_LblRank.text = LanternData.m_MyRank > 0 ? LanternData.m_MyRank.ToString() : SystemTips.GetTipsContent("Lantern_NoRank");
		m_LblBest.text = LanternData.m_MyBestZoneName + " " + LanternData.m_MyBestStageName;
	}

	private void OnClickCloseBtn()
	{
		gameObject.SetActive(false);
	}
}
