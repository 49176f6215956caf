using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Lantern;
using UnityEngine;

/// <summary>
/// The lantern news: the stamina friends gave waiting to be accepted, and what is new in the plots.
/// </summary>
public class LanternNews : MonoBehaviour
{
	[SerializeField]
	private UILabel m_LblNews = null;

	public void InitLanternNews()
	{
		string news = SystemTips.GetTipsContent("Lantern_NewsVit", new string[] { string.Empty, LanternData.AlertCount.ToString() });
		if (LanternData.m_HasNewMainStage)
		{
			news += "\n" + SystemTips.GetTipsContent("Lantern_NewsMainStage");
		}
		if (LanternData.m_HasNewThemedStage)
		{
			news += "\n" + SystemTips.GetTipsContent("Lantern_NewsThemedStage");
		}
		m_LblNews.text = news;
	}

	private void OnClickCloseBtn()
	{
		gameObject.SetActive(false);
	}
}
