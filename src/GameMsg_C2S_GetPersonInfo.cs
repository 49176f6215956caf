using LoveDance.Client.Network;

/// <summary>
/// Asks for the person board data of a role (answered by GameMsg_S2C_GetPersonInfoResult).
/// </summary>
public class GameMsg_C2S_GetPersonInfo : GameMsgBase
{
	public uint m_RoleID = 0;

	public GameMsg_C2S_GetPersonInfo()
		: base((int)GameMsgType.MSG_C2S_GetPersonInfo)
	{
	}

	public override bool doEncode(NetWriteBuffer DataOut)
	{
		DataOut.PutUInt(m_RoleID);

		return true;
	}
}
