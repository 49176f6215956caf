/// <summary>
/// The divorce states as the bytes DivorceData.m_DivorceState holds.
/// </summary>
public static class EDivorceState
{
	public const byte eDS_No = (byte)LoveDance.Client.Network.Divorce.DivorceState.DS_No;
}
