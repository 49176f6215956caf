namespace LoveDance.Client.Network.Divorce
{
	/// <summary>
	/// What a divorce action is (DivorceActionInfo.m_ActionType). The wishes (6, 7) are the words
	/// the two send each other while divorcing.
	/// </summary>
	public enum MediaInvitationOpType : byte
	{
		MIOT_None = 0,
		MIOT_Divorce = 1,
		MIOT_Agree = 2,
		MIOT_SendGift = 3,
		MIOT_Cancel = 4,
		MIOT_CompalsoryDivorce = 5,
		MIOT_DivorceWish = 6,
		MIOT_CompulsoryDivorceWish = 7,
		MIOT_CompulsoryAgree = 8,
		MIOT_CompulsoryRefuse = 9,
	}
}
