namespace LoveDance.Client.Network.Player
{
	/// <summary>
	/// The answer to a change of constellation (GameMsg_S2C_ChangeConstellationRes.m_nRes).
	/// </summary>
	public enum ENChangeConstellationResult : byte
	{
		EN_CHANGE_CONSTELLATION_SUCCESS = 0,
		EN_CHANGE_CONSTELLATION_INVALID,
		EN_CHANGE_CONSTELLATION_SAME,
		EN_CHANGE_CONSTELLATION_FAIL,
	}
}
