using LoveDance.Client.Common;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Logic.Share;

/// <summary>
/// The share text of a screen: while its share activity is open, the activity's text; else none
/// (the server's general share text is used).
/// </summary>
public static class ShareContentFactory
{
	class ActivityShareContent : IShareContent
	{
		private readonly CMallShareActivityInfo m_Info;

		public ActivityShareContent(CMallShareActivityInfo info)
		{
			m_Info = info;
		}

		public string GetContent()
		{
			return m_Info.m_MallShareInfo.m_strContent;
		}
	}

	public static IShareContent GetShareContent(ShareUIFlag flag)
	{
		CMallShareActivityInfo info = null;
		if (flag == ShareUIFlag.Mall)
		{
			info = AllActivityData.m_MallShareActivitiInfo;
		}
		else if (flag == ShareUIFlag.Studio)
		{
			info = AllActivityData.m_StudioShareActivitiInfo;
		}
		return info != null && info.m_IsOpenShare ? new ActivityShareContent(info) : null;
	}
}
