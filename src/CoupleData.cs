using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;

/// <summary>
/// The main player's couple state: m_HasCouple with m_MyCoupleInfo, and the pair's id on the server.
/// </summary>
public static class CoupleData
{
	public static bool m_HasCouple = false;
	public static CoupleInfo m_MyCoupleInfo = null;
	public static uint m_pairId = 0;

	/// <summary>
	/// The role's "Couple" packet: a bool whether it has a partner, then the pair id, partner id and
	/// name, small role id, couple date, married flag, wedding date, intimacy and title.
	/// </summary>
	public static void SerializeCoupleData(NetReadBuffer DataIn)
	{
		ClearCoupleCache();
		if (DataIn == null || !DataIn.GetBool())
		{
			return;
		}

		CoupleInfo info = new CoupleInfo();
		uint pairId = DataIn.GetUInt();
		info.m_CoupleRoleId = DataIn.GetUInt();
		info.m_CoupleName = DataIn.GetPerfixString();
		info.m_nSmallRoleId = DataIn.GetUInt();
		info.m_CoupleDate = DataIn.GetUInt();
		info.m_HasMarried = DataIn.GetBool();
		info.m_WeddingDate = DataIn.GetUInt();
		info.m_Intimacy = DataIn.GetInt();
		info.m_CoupleTitle = DataIn.GetPerfixString();
		BeCouple(info, pairId);
	}

	public static void BeCouple(CoupleInfo info, uint pairId)
	{
		m_MyCoupleInfo = info;
		m_pairId = pairId;
		m_HasCouple = true;
	}

	public static void BeMarried(uint weddingDate)
	{
		if (m_MyCoupleInfo != null)
		{
			m_MyCoupleInfo.m_HasMarried = true;
			m_MyCoupleInfo.m_WeddingDate = weddingDate;
		}
	}

	public static void BeSeparate()
	{
		ClearCoupleCache();
	}

	public static void ClearCoupleCache()
	{
		m_HasCouple = false;
		m_MyCoupleInfo = null;
		m_pairId = 0;
	}

	public static void UpdateIntimacy(int intimacy)
	{
		if (m_MyCoupleInfo != null)
		{
			m_MyCoupleInfo.m_Intimacy = intimacy;
		}
	}

	public static void UpdateCoupleTitle(string title, int intimacy)
	{
		if (m_MyCoupleInfo != null)
		{
			m_MyCoupleInfo.m_CoupleTitle = title;
			m_MyCoupleInfo.m_Intimacy = intimacy;
		}
	}

	public static void UpdateCoupleName(string name)
	{
		if (m_MyCoupleInfo != null)
		{
			m_MyCoupleInfo.m_CoupleName = name;
		}
	}

	/// <summary>
	/// The text sent with an automatic refusal; reason 1: the applicant is on the black list.
	/// </summary>
	public static string GetRefuseReason(int reason)
	{
		return SystemTips.GetTipsContent("Couple_RefuseReason" + reason);
	}
}
