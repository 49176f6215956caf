using LoveDance.Client.Logic.Friend;
using LoveDance.Client.Network;

/// <summary>
/// A player near the main player (LBS): name, sex, id and map position; a stranger is not a friend.
/// </summary>
public class NearbyPlayer
{
	public uint m_nRoleID = 0;
	public string m_strRoleName = string.Empty;
	public byte m_nSex = 0;
	public float m_fX = 0f;
	public float m_fY = 0f;

	public bool isStranger
	{
		get { return !FriendData.IsInFriendList(m_nRoleID); }
	}

	public void doDecode(NetReadBuffer DataIn)
	{
		m_nRoleID = DataIn.GetUInt();
		m_strRoleName = DataIn.GetPerfixString();
		m_nSex = DataIn.GetByte();
		m_fX = DataIn.GetFloat();
		m_fY = DataIn.GetFloat();
	}
}
