using LoveDance.Client.Network;

/// <summary>
/// The person board data of the role asked for.
/// </summary>
public class GameMsg_S2C_GetPersonInfoResult : GameMsgBase
{
	public PersonInfo personInfo = new PersonInfo();

	public GameMsg_S2C_GetPersonInfoResult()
		: base((int)GameMsgType.MSG_S2C_PERSON_BOARD_INFO_RESULT)
	{
	}

	public override bool doDecode(NetReadBuffer DataIn)
	{
		personInfo.doDecode(DataIn);

		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetPersonInfoResult();
	}
}
