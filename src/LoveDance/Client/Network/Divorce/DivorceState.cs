namespace LoveDance.Client.Network.Divorce
{
	/// <summary>
	/// DivorceData.m_DivorceState: 0 none (EDivorceState.eDS_No), a divorce asked by one and to be
	/// agreed by the other, or a compulsory one.
	/// </summary>
	public enum DivorceState : byte
	{
		DS_No = 0,
		DS_Normal = 1,
		DS_Compalsory = 2,
	}
}
